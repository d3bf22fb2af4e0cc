/*
 * Resets the static interstitial frequency to 0, then fetches a JSON config from a server. The
 * value is replaced only when the result holds a parsable integer.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;
using System;

public class yoyosamp : MonoBehaviour {
	public static int InterstitFreq;
	// Use this for initialization
	void Start () {
		InterstitFreq = 0;
		StartCoroutine("FetchInterstitFreq");
	}
	
	IEnumerator FetchInterstitFreq() {
		Debug.Log("Getting Interstits");
		WWW req = new WWW("http://s01.game-config.example/games/init?game_id=mtp3d_android");
		// Yielding the WWW waits until the request finishes.
		yield return req;
		
		if (req.error == null) {
			Debug.Log("No error");
			Hashtable reqData = MyMiniJSON.jsonDecode(req.text) as Hashtable;
			Hashtable result = reqData["result"] as Hashtable;
			if (result != null) {
				Debug.Log("No Error");
				int newFreq = InterstitFreq;
				if (result["interstitial_freq "] != null) {
					bool isInt = Int32.TryParse(result["interstitial_freq "].ToString().Trim(), out newFreq);
					Debug.Log(isInt);
					// TryParse writes 0 to newFreq on failure, so InterstitFreq is assigned only
					// when parsing succeeded.
					if (isInt) {
						InterstitFreq = newFreq;
						Debug.Log("New Freq is "+ InterstitFreq);
					}
				}
			}
		}
	}
	
	void OnMouseDown () {
		
		Debug.Log("OnMouseDown0");
	}
}
