/*
 * Shows which auto-camera state is active and switches it, saving the choice under "AutoCam" and
 * copying it into the static flag that DefaultCamRotator reads each frame.
 */
using UnityEngine;

public class AutoCamSetting : MonoBehaviour {

	public GameObject acOn, acOff;

	// Use this for initialization
	void Start () {
		// A missing key counts as on; Start only activates one object and leaves the other as the
		// scene set it.
		if(PlayerPrefs.GetInt("AutoCam",1)==1)
		{
			acOn.SetActive(true);
		}
		else
		{
			acOff.SetActive(true);
		}
	}
	
	void AutoCamOn()
	{
		acOn.SetActive(true);
		acOff.SetActive(false);
		PlayerPrefs.SetInt("AutoCam",1);
		DefaultCamRotator.rotate=true;
		FlurryHelper.LogEvent("Autocam"+" ON");
	}
	
	void AutoCamOff()
	{
		acOn.SetActive(false);
		acOff.SetActive(true);
		PlayerPrefs.SetInt("AutoCam",0);
		DefaultCamRotator.rotate=false;
		FlurryHelper.LogEvent("Autocam"+" OFF");
	}
}
