using UnityEngine;

public class BackToModeSelect : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void BackToTeamSelection()
	{
		// Goes to ModeSelect, whatever the method name suggests.
		Application.LoadLevel("ModeSelect");
	}
	
	
	void BackToCitySelect()
	{
		// Only "oneOnOneMode" goes to Garage; any other value, including unset, goes to
		// CitySelection.
		if (PlayerPrefs.GetString("Mode", "parkingMode") == "oneOnOneMode"){
			Application.LoadLevel("Garage");
		}
		else
		{
			Application.LoadLevel("CitySelection");
		}
	}
}
