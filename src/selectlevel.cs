/*
 * Drives one level button on the level-select screen. Awake reads the selected city and lights one
 * star object per star stored for this level. Except for lvl40, it also swaps this button for the
 * next one when the next level's unlock key is 1. The star lookup, the unlock lookup and the scene
 * load all add an offset to the level number: 5 per city in the order Perth, Gabba, Sydney,
 * Melbourne, Napier, Wellington, or 30 in one-on-one mode. A single-touch release stores the
 * level, logs analytics and loads the level's scene.
 */
using UnityEngine;

public class selectlevel : MonoBehaviour {

	public string levelname;
	public string nextlevel;
	public string level;
	private string currentCity,mode;
	public GameObject starno1,starno2,starno3;
	public GameObject nextlvl;
	public GameObject currentlevel;
	public GameObject loading;
	public static bool OnceClick = false;

	private Color initialColor;
	public CustomGoogleAd googleAd;

	void Awake()
	{
		GameObject googleAdObject = GameObject.Find("CustomGoogleAd");
		if(googleAdObject!=null)
		{
			googleAd = googleAdObject.GetComponent<CustomGoogleAd>();
		}
		currentCity = PlayerPrefs.GetString("SelectedCity");
		OnceClick = false;
		initialColor = new Color32(255,255,255,255);
		stardisplay();
		if( levelname!="lvl40")
		{
			unlocked();
		}
	}
	void Start () {
	}
	
	void unlocked()
	{
		int i = 0;
		// Mode defaults to parkingMode when unset; any other mode uses offset 30, and an unknown
		// city keeps 0.
		if (PlayerPrefs.GetString("Mode","parkingMode") == "parkingMode")
		{
			if(currentCity == "Perth"){
				i = 0;
			}
			else if(currentCity == "Gabba"){
				i = 5;
			}
			else if(currentCity == "Sydney"){
				i = 10;
			}
			else if(currentCity == "Melbourne"){
				i = 15;
			}
			else if(currentCity == "Napier"){
				i = 20;
			}
			else if(currentCity == "Wellington"){
				i = 25;
			}
		}
		else
		{
			i = 30;
		}

		if(currentlevel!=null)
		{
			// The key is "l" plus the next level's number with the offset added; for next level 4
			// in Gabba that is "l9".
			if(PlayerPrefs.GetInt("l"+ (int.Parse(nextlevel.Substring(1)) + i).ToString())==1)
			{
				currentlevel.SetActive(false);
				if(nextlvl!=null)
				{
					nextlvl.SetActive(true);
				}
			}
		}
	}
	void levellocked()
	{
	}
	
	void stardisplay()
	{
		int locationIndex = 0, levelIndex;
		// Example: "lvl3" trims to "3"; in Sydney the stars are read from key "lvl13", the same
		// name ButtonUp loads as a scene.
		levelIndex = int.Parse(levelname.TrimStart(new char[] {'l', 'v'}));

		Debug.Log(levelname);

		if (PlayerPrefs.GetString("Mode","parkingMode") == "parkingMode")
		{
			if(currentCity == "Perth"){
				locationIndex = 0;
			}
			else if(currentCity == "Gabba"){
				locationIndex = 5;
			}
			else if(currentCity == "Sydney"){
				locationIndex = 10;
			}
			else if(currentCity == "Melbourne"){
				locationIndex = 15;
			}
			else if(currentCity == "Napier"){
				locationIndex = 20;
			}
			else if(currentCity == "Wellington"){
				locationIndex = 25;
			}
		}
		else if (PlayerPrefs.GetString("Mode","parkingMode") == "oneOnOneMode")
		{
			locationIndex = 30;
		}

		Debug.Log("Modesl: " + PlayerPrefs.GetString("Mode","parkingMode") + " City: " + currentCity + " " + locationIndex);

		int stars = PlayerPrefs.GetInt("lvl"+(levelIndex + locationIndex));
		Debug.Log("Loading stars for: lvl"+(levelIndex + locationIndex));
		// Stored values 1 to 3 light that many stars; 0, a missing key or any other value lights
		// none.
		switch(stars)
		{
			case 1:starno1.SetActive(true);
					break;
			case 2:starno1.SetActive(true);
					starno2.SetActive(true);

					break;
			case 3:starno1.SetActive(true);
					starno2.SetActive(true);
					starno3.SetActive(true);
					break;
			default:break;
		}
	}
	
	void OnMouseDown()
	{
		// Reacts only to a single touch, and only while PanelSwipe allows touches.
		if(Input.touchCount == 1 && !PanelSwipe.disableTouch)
		{
			ButtonDown();
			
		}
	}
	
	void OnMouseUp()
	{
		if(Input.touchCount == 1 && !PanelSwipe.disableTouch)
		{
			ButtonUp();
		}
	}
	void ButtonDown()
	{
		renderer.material.color = new Color32(255,255,255,255);
	}
	void ButtonUp()
	{
		int i = int.Parse(levelname.TrimStart(new char[]{'l','v','l'}));
		renderer.material.color = initialColor;
		MoPubAndroid.hideBanner(true);
		loading.SetActive(true);
		int j = 0;
		string[] location = {"Perth", "Gabba", "Sydney", "Melbourne", "Napier", "Wellington"};
		if (PlayerPrefs.GetString("Mode","parkingMode") == "parkingMode")
		{
			for(int k=0; k<6; k++)
			{
				if(currentCity == location[k])
				{
					j = k*5;
				}
			}
		}
		else
		{
			j = 30;
		}
		// SelectedLevel holds the number within the city, without the offset.
		PlayerPrefs.SetInt("SelectedLevel",i);
		// OnceClick is static and cleared when the level list loads, so analytics are logged on
		// the first press there.
		if(!OnceClick)
		{
			Debug.Log("lvl"+(i+j));
			if(j<30)
				FlurryHelper.LogEvent(currentCity + " - Start Match " + i);
			else
				FlurryHelper.LogEvent("One-on-One - Start Match " + i);
			if(j<30)
				PlayerPrefs.SetString("levelToReplay",currentCity + " - Start Match " + i);
			else
				PlayerPrefs.SetString("levelToReplay","One-on-One - Start Match " + i);
			OnceClick = true;
		}
		else
		{
			OnceClick = false;
		}
		// The scene name uses the offset number, so level 3 in Sydney loads "lvl13".
		Application.LoadLevel("lvl"+(i+j));
	}
}
