using UnityEngine;
using Pathfinding;

public class preload : MonoBehaviour {
	public SpriteRenderer[] bars;
	public bool finished;
	public int count;
	
	// Use this for initialization
	void Start () {
		count = 0;
		// Lights one bar per second, so bars needs at least 5 entries.
		InvokeRepeating("fill",1,1);
	}
	
	// Update is called once per frame
	void Update () {
		// After 5 bars, stops filling and loads the main menu.
		if (count == 5) {
			finished = true;
			CancelInvoke ("fill");
			Application.LoadLevel("MainMenu");
			
		}
	}
	void fill () {
		if (finished == false) {
			bars[count].renderer.enabled = true;
							count = count + 1;
				}
	}
}
