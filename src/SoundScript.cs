using UnityEngine;
public class SoundScript : MonoBehaviour {
	
	public GameObject soundOn;
	public GameObject soundOff;

	// Use this for initialization
	void Start () {
		
		if(PlayerPrefs.GetInt("Sound",1)==1)//show the button matching the stored sound setting
		{
			// Only the matching button is activated here; the other keeps its scene state.
			soundOn.SetActive(true);
		}
		else
		{
			soundOff.SetActive(true);
		}
	
	}
	
	void SoundOn()
	{
		soundOn.SetActive(true);
		soundOff.SetActive(false);
		// AudioListener.volume is global, so this silences all audio. The stored "Sound" key
		// defaults to 1 (on).
		AudioListener.volume = 1;
		PlayerPrefs.SetInt("Sound",1);
		FlurryHelper.LogEvent("Sound ON");
	}
	void SoundOff()
	{//for off condition
		soundOn.SetActive(false);
		soundOff.SetActive(true);
		AudioListener.volume = 0;
		PlayerPrefs.SetInt("Sound",0);
		FlurryHelper.LogEvent("Sound OFF");
	}
}
