using UnityEngine;

public class Onoffsound : MonoBehaviour {

	public static bool switching = true;
	private static Onoffsound instance;
	public string button;
	public GameObject on;
	public GameObject off;
	public SoundController sound;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Redraws from the shared static flag every frame, so every toggle instance shows the same
		// state.
		if(switching == false)
		{
			on.SetActive(false);
			off.SetActive(true);
		}
		else if(switching == true)
		{
			on.SetActive(true);
			off.SetActive(false);
		}

		if(MatchManager.wingame || MatchManager.lostgame)
		{
			SoundController.isplayed = false;
		}								//music will take low volume if victory or defeat occurs
		else
		{
			SoundController.isplayed = true;
		}
	}

	void OnMouseDown()
	{
		// Pressing the ON image sets the flag to false, and pressing OFF sets it to true.
		if(button == "ON")
		{
			on.SetActive(false);
			off.SetActive(true);
			switching = false;
		}
		 if(button == "OFF")
		{
			on.SetActive(true);
			off.SetActive(false);
			switching = true;	
		}
	}
}
