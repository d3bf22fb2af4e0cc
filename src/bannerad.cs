using UnityEngine;
using Pathfinding;


public class bannerad : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnLevelWasLoaded () {
		// Runs after every scene load but only acts on the level select scene.
		if (Application.loadedLevelName == "LevelSelection") {

			MoPubAndroid.hideBanner(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
