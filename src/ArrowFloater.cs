/*
 * Makes this object bob forever: iTween moves it linearly to 2 units above its Awake height in 0.7
 * seconds, then ping-pongs back.
 */
using UnityEngine;
using System.Collections;

public class ArrowFloater : MonoBehaviour {
	Hashtable ht = new Hashtable();

	void Awake(){
		ht.Add("y", gameObject.transform.position.y+2);
		ht.Add("time", 0.7f);
		ht.Add("delay", 0);
		ht.Add("onupdate", "myUpdateFunction");
		ht.Add("easetype", iTween.EaseType.linear);
		ht.Add("looptype", iTween.LoopType.pingPong);
	}

	void Start () 
	{
		iTween.MoveTo(gameObject, ht);
	}
}
