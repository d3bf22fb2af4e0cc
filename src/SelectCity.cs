using UnityEngine;

public class SelectCity : MonoBehaviour {
	
	public string cityName;
	public string nextCity;
	public string currentCity;
	public GameObject unlockNextCity;
	public GameObject lockNextCity;						
	Color initialColor;
	public GameObject loading;
	public static bool OnceClick=false;

	// Use this for initialization
	void Awake () {

		initialColor = new Color32(255,255,255,255);
		OnceClick = false;
		unlocked ();					//when the level is unlocked then it display an image , like an arrow direction to indicate its unlocked//
	}


	void unlocked()
	{
		if (PlayerPrefs.GetInt(nextCity,0) == 1) {
			lockNextCity.SetActive (false);
			unlockNextCity.SetActive (true);

		}
	}

	void Start () {

	}

    void OnMouseDown()
    {
		if(Input.touchCount==1)
        ButtonDown();
		ButtonDown();
    }

    void OnMouseUp()
    {
		if(Input.touchCount==1)
        ButtonUp();
		else
			ButtonUp();
    }

    void ButtonDown()
    {
        renderer.material.color = new Color32(204, 149, 149, 255);
    }



	void ButtonUp()
	{
		// The static flag is cleared when the city list loads, so the select event is logged on
		// the first release there.
		if(!OnceClick)
		{
			Debug.Log(currentCity);
		
	          FlurryHelper.LogEvent("Select "+cityName);
		         OnceClick=true;
		}
		else
		{
			OnceClick=false;
		}

		


        renderer.material.color = initialColor;
        MoPubAndroid.hideBanner(true);

        // SelectedCity supplies the city name in ScoreManager's win events.
        PlayerPrefs.SetString("SelectedCity", currentCity);
		Application.LoadLevel ("LevelSelection");
		

	}

	void Update () {


	}
	
}
