using UnityEngine;

public class SettingsScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
		string screen = "";
			// Build index 1 is mode select and indices up to 3 are city select (index 0 also gets
			// that label). 4 is level select; higher indices are told apart by the pause flag.
			if(Application.loadedLevel == 1)//	SelectMode screen
           screen = "Select Mode Screen";
			else if(Application.loadedLevel <= 3)//	SelectCity screen
           screen = "Select City Screen";
			else if(Application.loadedLevel == 4)//	SelectLevel screen
           screen = "Select Match Screen";
            else if (!MatchManager.paused)
                screen = "Level End Screen";
            else 
                screen = "Pause Screen";


			FlurryHelper.LogEvent ("Setting",new string[]{ "Source", screen});  //storing setting screen according to screen indices				

        Debug.Log("setting screen " + Application.loadedLevelName);
    }
    public void Close()//function to close screen
    {
        Destroy(gameObject);// destroying game object after clicking on close
    }
    void MoreGames()//function to start more game in setting page
    {
		FlurryHelper.LogEvent ("More Games");//flury analytices for more games
        // Opens the page only when a connection exists, otherwise shows the no-network popup.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
			
            Application.OpenURL("http://www.studio.example/?utm_source=game&utm_medium=world_cup_3d_parking_android&utm_campaign=android_more_games");
        }
        else
        {
            ExitPause.NoNetworkpopup();
        }
    }
    void SelectTeam()//select a team function according to indidivual contries flag//
    {
        Application.LoadLevel("Garage");
    }
}
