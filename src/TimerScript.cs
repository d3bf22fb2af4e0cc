/*
 * Keeps a table of seconds per pickup and a set of timer objects. The static activateTime switches
 * carparkcontrol into time mode using the table value.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {
	public int currentTimer;
	public GameObject[] timers;
	
	/// <summary>
	/// Example: activateTime(2) sets carparkcontrol.time to 80.
	/// </summary>
	public static int[] secondsToAdd = new int [10] {60,60,80,80,80,90,90,90,100,100};
	public carparkcontrol[] cars;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void activateTime(int n){
		carparkcontrol.timemode = true;
		carparkcontrol.time = secondsToAdd[n];
	}
	
	public void activateTimer(int n) {
		// An n past the array end is ignored.
		if (n < timers.Length)
			timers[n].SetActive(true);
	}
	/// <summary>
	/// Hides every timer object.
	/// </summary>
	public void deaactivateAll() {
		for (int i = 0; i < timers.Length; i++) {
			timers[i].SetActive(false);			
		}
	}
}
