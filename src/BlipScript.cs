/*
 * On start, plays the animation of the blip matching the city saved under "SelectedCity2",
 * defaulting to Perth.
 */
using UnityEngine;

public class BlipScript : MonoBehaviour {

	public GameObject[] blips;
	private int flickerBlip;

	public void Start(){
		string[] cities = { "Perth", "Gabba", "Sydney", "Melbourne", "Napier", "Wellington"};

		// Each blip shares its index with a city, so blips needs at least six entries in that
		// order.
		for (int i = 0; i < 6; i++) {
			if(PlayerPrefs.GetString("SelectedCity2","Perth") == cities[i]){
				blips[i].animation.Play();
			}
		}
	}
	
	void Update () {
	
	}
}
