using UnityEngine;
using System.Collections;

public class Tempdisabledamage : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(HideMe());
	}
	
	IEnumerator HideMe() {
		// The object stays visible for 2.25 seconds and is then switched off.
		yield return new WaitForSeconds(2.25f);
		if(gameObject.activeSelf) {
			gameObject.SetActive(false);
		}
		
	}
	// Update is called once per frame
	void Update () {
	}
}
