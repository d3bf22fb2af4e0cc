/*
 * Keeps one persistent object that handles, across scenes, the Android back key, the quit and
 * level-exit alerts, the rate-us prompts and the choice of ad unit ids by screen size. Awake keeps
 * the first instance and destroys later copies, so its handlers run once. Update maps the back key
 * to scene changes; in the main menu it opens a Yes/No alert instead, and the answer comes back
 * through HandleEtceteraAndroidManageralertButtonClickedEvent.
 */
using UnityEngine;


// This script is added to an empty game object which will always be active in the first scene
// this script checks for the user's key input or tap on the back button on the android device
// and opens the pop up

public class ExitPause : MonoBehaviour {
	
	
	public int Ratefreq = 4;
	public static string ADBANNER_API;
	public static string INTERSTITIAL_API;
	public static string FLURRY_API="YOUR_FLURRY_API_KEY";
    public static  string amazonURl = "market://details?id=com.example.worldcupparking";
	private static ExitPause instance;
	public static int RateCounter;
	public static bool isKindleModel;
	
	// Dependent on "Later24hrs" in PlayerPrefs (1 == on, 0 == off)
    // 1 Check in 24hrs, 0 Check Next Time
    public static bool Later24hrs
    {
        get
        {
            // An unset key reads as 0, so the flag starts false. The setter saves at once so the
            // choice survives a quit.
            return PlayerPrefs.GetInt("Later24hrs") == 1;
        }
        set
        {
            PlayerPrefs.SetInt ("Later24hrs", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

	void Awake()
	{
		// When a scene reload brings a second copy, that copy destroys its own game object and
		// returns before DontDestroyOnLoad, leaving instance pointing at the survivor.
		if (instance != null && instance != this) 
		{
			Destroy (this.gameObject);
			return;
		} 
		else 
		{
			DontDestroyOnLoad (this.gameObject);
			instance = this;
		}
	}
	
	void Start () 
	{
		Application.targetFrameRate=60;
		// androidDevType recomputes the size on each call. Screens outside the phone and tablet
		// bands, such as a diagonal of 11 inches or more, take the empty branch and leave both ad
		// ids as they were.
		if(AndroidDeviceCheck.androidDevType()=="androidPhone")
		{
			Debug.Log("Mobile Device");
			ADBANNER_API="YOUR_PHONE_BANNER_AD_UNIT_ID";
			INTERSTITIAL_API="YOUR_PHONE_INTERSTITIAL_AD_UNIT_ID";
		}
		else if (AndroidDeviceCheck.androidDevType().Contains("androidTAB"))
		{
			Debug.Log("Android tab Device");
			ADBANNER_API="YOUR_TABLET_BANNER_AD_UNIT_ID";
			INTERSTITIAL_API="YOUR_TABLET_INTERSTITIAL_AD_UNIT_ID";
		}
		else
		{

		}
	}
	
	public void OnApplicationPause(bool pause)
	{
	}

	void OnApplicationFocus(bool focusStatus){
	}
	
	public void OnApplicationQuit() {
		PlayerPrefs.SetInt("isBadgeCleared" , 0);
	}

	public static void NoNetworkpopup()
	{
       EtceteraAndroid.showAlert("No Network","Please try again later","OK");
	}

    public static void NotSignedInpopup()
    {
        EtceteraAndroid.showAlert("SignedIn", "Please SignIn to view Achievements","OK");
    }
	 
	void ExitPopUp()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += HandleEtceteraAndroidManageralertButtonClickedEvent;
		EtceteraAndroid.showAlert("Quit", "Are you sure you want to Quit level", "Yes", "No");
	}
	
	void Update () 
	{
		// Escape is what Unity reports for the Android back button.
		if( Input.GetKeyDown(KeyCode.Escape)) 
		{
			if(Application.loadedLevelName == "MainMenu")
			{
				ShowExitPopUp();
			}
			else if(Application.loadedLevelName == "ModeSelect")
			{
				Application.LoadLevel("MainMenu");
			}
			else if(Application.loadedLevelName == "Garage")
			{
				Application.LoadLevel("ModeSelect");
			}
			else if(Application.loadedLevelName == "CitySelection")
			{
				Application.LoadLevel("ModeSelect");
			}
			else if( Application.loadedLevelName == "LevelSelection")
			{
				MoPubAndroid.hideBanner(true);
				// While MatchManager.settingclicked is true, the back key only hides the banner
				// and stays on this scene.
				if(!MatchManager.settingclicked)
				{
					// A missing "Mode" counts as parkingMode; any other stored value stays on this
					// scene.
					if (PlayerPrefs.GetString("Mode", "parkingMode") == "oneOnOneMode"){
						Application.LoadLevel("Garage");
					}
					else if (PlayerPrefs.GetString("Mode", "parkingMode") == "parkingMode")
					{
						Application.LoadLevel("CitySelection");
					}
				}
			}
		}
	}
	
	void ExitNow()
	{
		Application.Quit();
	}
	
	void ShowExitPopUp()
	{
		// Removing before adding keeps repeated back presses from stacking subscriptions, so one
		// Yes runs the handler once.
		EtceteraAndroidManager.alertButtonClickedEvent -= HandleEtceteraAndroidManageralertButtonClickedEvent;
		EtceteraAndroidManager.alertButtonClickedEvent += HandleEtceteraAndroidManageralertButtonClickedEvent;
		EtceteraAndroid.showAlert("Quit Game", " Do you want to quit ?", "Yes", "No");
	}
	
	void ShowQuitMatchPopUp()
	{
	}
	
	void HandleEtceteraAndroidManageralertButtonClickedEvent (string button)
	{
		// Only "Yes" acts. It quits from MainMenu, or returns to LevelSelection from any scene
		// whose name contains "lvl"; other answers and scenes do nothing.
		if(button == "Yes")
		{
			if(Application.loadedLevelName == "MainMenu")
			{
				Application.Quit();
			}
			else if( Application.loadedLevelName.Contains("lvl"))
			{
				MoPubAndroid.hideBanner(true);
				Application.LoadLevel("LevelSelection");
			}	
		}
	}
	
	public static void ShowRateUsPopUp()
	{
		// Without a remind-later choice the review prompt opens now; after one, it goes through
		// the scheduled askForReview call instead.
		if(!Later24hrs)
		{
			EtceteraAndroid.askForReviewNow("Enjoyed Playing Cricket world cup 3D parking 2015?","Please rate us!",false);
		}
		else if(Later24hrs)
		{
			EtceteraAndroid.askForReview (0, 24, 24, "Enjoyed Playing Cricket world cup 3D parking 2015?","Please rate us!",true);
		}
	}
	
	void OnEnable()
	{
		// These subscriptions are paired with OnDisable, so a disabled or destroyed copy leaves no
		// handler behind.
		EtceteraAndroidManager.askForReviewDontAskAgainEvent += askForReviewDontAskAgainEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent += askForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += askForReviewWillOpenMarketEvent;
	}
	
	void OnDisable()
	{
		EtceteraAndroidManager.askForReviewDontAskAgainEvent -= askForReviewDontAskAgainEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= askForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askForReviewWillOpenMarketEvent;
	}	
	
	void askForReviewDontAskAgainEvent()
	{
	}

	void askForReviewRemindMeLaterEvent()
	{
		// Stored at once, so the next ShowRateUsPopUp takes the scheduled path.
		Later24hrs = true;
	}

	void askForReviewWillOpenMarketEvent()
	{
		UnityEngine.Application.OpenURL(amazonURl);
	}
}
