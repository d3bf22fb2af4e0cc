/*
 * Stores a "ratecounter" value in PlayerPrefs. The first call creates it at 0, and each later call
 * adds one. Once it reaches 10, every call shows the popup instead, the first time on the twelfth
 * call.
 */
using UnityEngine;

public class rateuscount : MonoBehaviour {

	public ExitPause rate;

	// Use this for initialization
	void Start () {
		rate = FindObjectOfType(typeof(ExitPause)) as ExitPause;
	}

	public static void ShowRateUsPopUps()
	{
		if (!PlayerPrefs.HasKey("ratecounter"))
		{
			PlayerPrefs.SetInt("ratecounter", 0);
		}
		else if (PlayerPrefs.GetInt("ratecounter") >= 10)
		{
			ExitPause.ShowRateUsPopUp();
		}
		else 
		{
			PlayerPrefs.SetInt("ratecounter", PlayerPrefs.GetInt("ratecounter") + 1);
		}
		Debug.Log("Rate Counter " + PlayerPrefs.GetInt("ratecounter"));
	}
}
