/*
 * Makes this object spin and bob up and down in a loop. On any trigger contact, it puts the game
 * in time mode with the seconds for slot n, then hides itself.
 */
using UnityEngine;

public class TimeCollider : MonoBehaviour {
	public int n;
	// Use this for initialization
	void Start () {
		iTween.RotateBy(gameObject, iTween.Hash("y", 1f,"easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

		iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y+1,"easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter () {
	
		// n indexes TimerScript.secondsToAdd, so it must be 0 to 9.
		TimerScript.activateTime(n);
		gameObject.SetActive(false);
	}
}
