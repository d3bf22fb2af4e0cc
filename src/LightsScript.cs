/*
 * Makes lights blink and flicker while the object is enabled. Objects in blinkList toggle off and
 * on every 0.8 s without end, and objects in flickerList go dark once for 1.3 s.
 */
using UnityEngine;
using System.Collections;

public class LightsScript : MonoBehaviour {

	public GameObject[] blinkList;
	public GameObject[] flickerList;

	// Use this for initialization
	void Start () {
		
	}

	IEnumerator blink(){
		for (int i=0; i<blinkList.Length; i++){
			blinkList[i].SetActive (false);
		}
		yield return new WaitForSeconds(0.8f);
		for (int i=0; i<blinkList.Length; i++){
			blinkList[i].SetActive (true);
		}
		yield return new WaitForSeconds(0.8f);
		// Restarting after both waits gives a 1.6 s cycle that repeats until the object is
		// disabled, which stops its coroutines.
		StartCoroutine ("blink");
	}

	/// <summary>
	/// Each time the object is re-enabled, both effects start again from the "off" step.
	/// </summary>
	void OnEnable(){
		StartCoroutine ("blink");
		StartCoroutine ("flicker");
	}

	IEnumerator flicker(){
		for (int i=0; i<flickerList.Length; i++){
			flickerList[i].SetActive (false);
		}
		yield return new WaitForSeconds(1.3f);
		for (int i=0; i<flickerList.Length; i++){
			flickerList[i].SetActive (true);
		}
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
