/*
 * Runs a team-selection carousel. Next and Prev step the index `screen` through SelectBuses: they
 * play "Taxi Out" on the current model, activate its neighbour and show or hide the arrow buttons
 * at the ends. Select is called twice. The first call saves the index as the player's team and the
 * second saves it as the opponent, then loads LevelSelection. Update shows a locked notice while
 * index 1 or 2 lacks its PlayerPrefs unlock flag. The static canChange gates Next and Prev, which
 * clear it, so something must set it true again before the next change.
 */
using UnityEngine;
using System.Collections;


public class GarageScript : MonoBehaviour {
		public GameObject garage;
		public GameObject Fiat;
		public GameObject Omni;
		public GameObject Santro;
		public GameObject[] SelectBuses;
		public GameObject nextBTN;
		public GameObject prevBTN;
		public GameObject SelectBTN;
		public GameObject SelectedBTN;
		public GameObject get30;
		public GameObject BusIndia3D;
		public GameObject BusAfg3D;
		public GameObject BusAust3D;
		public GameObject BusBang3D;
		public GameObject HelpScreen;

		public GameObject carLockedText;
		public TextMesh carLockedStarsNeeded;

		public GameObject selectTeam;
		public GameObject selectOpponent;
		/// <summary>
		/// Shared index into both SelectBuses and buses. It starts at 0, the first team.
		/// </summary>
		private int screen;
		/// <summary>
		/// Static, so it is shared by every instance. Only Next and Prev touch it here, and they
		/// only set it false.
		/// </summary>
		public static bool canChange = false;

		/// <summary>
		/// 14 names whose positions must match SelectBuses, because Select logs buses[screen] as
		/// the chosen team.
		/// </summary>
		string[] buses = new string[] {"India","Afghanistan", "Australia", "Bangladesh","England", "Ireland", "New Zealand", "Pakistan","Scotland","South Africa", "Sri Lanka","UAE","West Indies","Zimbabwe"};

		void Start () {
		string source = string.Empty;
		    
		// The checks run in order. Scene 1 gives mode select, 0, 2 and 3 give city select, 4 gives
		// match select, and 5 or higher gives level end.
		if (Application.loadedLevel == 1)
		{
		    source = "Select Mode Screen";
		}
			else if (Application.loadedLevel <= 3)
			{
			    source = "Select City Screen";
			}
		   else if (Application.loadedLevel == 4)
		    {
		        source = "Select Match Screen";
		    }
		    else
		    {
		        source = "Level End Screen";
		    }
		    
					FlurryHelper.LogEvent("Select Team", new string[] { "Source", source });
			// Clears any pause, such as the Time.timeScale = 0 that Inter_YoyoHeadImage sets, so
			// the animations and WaitForSeconds below can run.
			Time.timeScale = 1;
		}
	
	void Update(){
		// Checked every frame. Index 1 needs unlockedOmni and shows 20, index 2 needs
		// unlockedSantro and shows 40, and every other index hides the notice.
		if ((screen == 1 && PlayerPrefs.GetInt("unlockedOmni",0) == 0) || (screen == 2 && PlayerPrefs.GetInt("unlockedSantro",0) == 0)){
			if (screen == 1){
				carLockedStarsNeeded.text = "20";
			}
			else{
				carLockedStarsNeeded.text = "40";
			}
			carLockedText.SetActive(true);
		}
		else {
			carLockedText.SetActive(false);
		}
	}
		IEnumerator Next () {

		
		if (canChange) {

						SelectBuses [screen].GetComponent<GarageRotator> ().rotateToDefault = true;

						// Cleared before the yield, so taps during the 0.2 s wait cannot start a
						// second change.
						canChange = false;

			yield return new WaitForSeconds (0.2f);
			SelectBuses [screen].GetComponent<Animation> ().enabled = true;

			SelectBuses [screen].animation.Play ("Taxi Out");
		
			// Nothing bounds this step, so the last index depends on nextBTN being hidden below.
			screen++;
			
			if (PlayerPrefs.GetString("Mode", "parkingMode")=="parkingMode")
			{
			}
			
			else if (PlayerPrefs.GetString("Mode", "parkingMode")=="oneOnOneMode")
				{
			}
					
					Debug.Log("screen" + screen);
			SelectBuses [screen].GetComponent<Animation> ().enabled = true;
			SelectBuses [screen].SetActive(true);
			prevBTN.SetActive(true);

			// From 12 the index becomes 13, the last of the 14 entries, and 13 > 12 hides the next
			// button.
			if (screen > 12) {
				nextBTN.SetActive(false);
			}

			}
		}

		IEnumerator Prev () {

		if (canChange) {

						SelectBuses [screen].GetComponent<GarageRotator> ().rotateToDefault = true;

						canChange = false;

			yield return new WaitForSeconds (0.2f);
			SelectBuses [screen].GetComponent<Animation> ().enabled = true;

			SelectBuses [screen].animation.Play ("Taxi Out");
			// Nothing bounds this step either; prevBTN is hidden once the index reaches 0.
			screen--;
			
			if (PlayerPrefs.GetString("Mode", "parkingMode")=="parkingMode")
			{
			}
			
			else if (PlayerPrefs.GetString("Mode", "parkingMode")=="oneOnOneMode")
			{
			}
			
			
			
			Debug.Log("screen" + screen);
			SelectBuses [screen].GetComponent<Animation> ().enabled = true;
			SelectBuses [screen].SetActive(true);
			nextBTN.SetActive(true);
			
			if (screen < 1) {
				prevBTN.SetActive(false);
			}

		}

		}
	
		

		
		void Select () {
		
		// The first call, with the team panel up, stores SelectedBus and swaps to the opponent
		// panel. The second stores SelectedBusAI and leaves the scene.
		if (selectTeam.activeSelf) {
			selectTeam.SetActive(false);
			selectOpponent.SetActive(true);

			PlayerPrefs.SetInt("SelectedBus", screen);

				FlurryHelper.LogEvent("Select Team", new string[] { "Team Name", buses[screen]});
		}
		else
		if (selectOpponent.activeSelf) {
			PlayerPrefs.SetInt("SelectedBusAI", screen);
				FlurryHelper.LogEvent("Select Opponent", new string[] { "Team Name", buses[screen]});
			
			Application.LoadLevel("LevelSelection");
		}
		
		if (PlayerPrefs.GetString("Mode", "parkingMode")=="parkingMode")
		{
			if (screen == PlayerPrefs.GetInt("SelectedBus" , 0)){}
			
			
		}
		
		else if (PlayerPrefs.GetString("Mode", "parkingMode")=="oneOnOneMode")
		{
			if (screen == PlayerPrefs.GetInt("SelectedBusAI" , 0)){}

		}
		

		
		
		}

		void CloseGarage(){
		// A true flag returns to LevelSelection; otherwise the player goes back to ModeSelect.
		if(!MatchManager.fromEnd)
			Application.LoadLevel("ModeSelect");
		else
			Application.LoadLevel("LevelSelection");
	}

		void OpenHelp(){
				HelpScreen.SetActive (true);
		}

		void CloseHelp(){
				HelpScreen.SetActive (false);
		}
}
