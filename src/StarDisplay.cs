using UnityEngine;
using Pathfinding;

public class StarDisplay : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Adds the saved stars of levels lvl1 to lvl40; a level with no saved key counts as 0.
		int stars = 0;
		for (int i = 1; i <= 40; i++)
		{
			
			stars += PlayerPrefs.GetInt("lvl"+ i);
			
		}
		// Totals below 10 get a leading zero, so 7 shows as "07".
		if(stars >9) {
			
		gameObject.GetComponent<TextMesh>().text = ""+stars;
		} else {



			gameObject.GetComponent<TextMesh>().text = "0" +  stars;
		}
					
		
		
	}

	// Update is called once per frame
	void Update () {
	}
}
