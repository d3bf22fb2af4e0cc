using UnityEngine;
using Pathfinding;


public class TimeTrialButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Only levels lvl1 to lvl20 count here, unlike the 40 levels in StarDisplay.
		int stars = 0;
		for (int i = 1; i < 21; i++)
		{
			
			stars += PlayerPrefs.GetInt("lvl"+ i);
			
		}
		// The button hides once those levels hold 35 stars or more.
		if (stars >= 35) {
			gameObject.SetActive(false);

		}
	}

	// Update is called once per frame
	void Update () {
	}
}
