using UnityEngine;

public class IntroScript : MonoBehaviour {
	
	void Start () {
		// Keeps the MoPub banner hidden on the intro screen.
		MoPubAndroid.hideBanner(true);
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
