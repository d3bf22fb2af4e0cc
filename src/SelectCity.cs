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
		ButtonUp();
    }

    void ButtonDown()
    {
        renderer.material.color = new Color32(204, 149, 149, 255);
    }



	void ButtonUp()
	{
		// The static flag flips on every release across all city buttons, so the select event is
		// logged on alternate releases.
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
