using UnityEngine;

/// <summary>
/// Same rule as AiCarParkingOne: a "park" trigger sets the flag and any other trigger clears it.
/// </summary>
public class AiCarParkingThree : MonoBehaviour 
		{
	
	public bool aiParkCheck3;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Leaving a trigger never resets aiParkCheck3; only the next entry does.
	/// </summary>
	void OnTriggerEnter(Collider obs)
	{
		if(obs.gameObject.tag == "park")
		{
			aiParkCheck3 = true;
			Debug.Log("AI BUs");
		}
		else{
			aiParkCheck3 = false;
		}
	}
}
