using UnityEngine;

/// <summary>
/// Same rule as AiCarParkingOne: a "park" trigger sets the flag and any other trigger clears it.
/// </summary>
public class AiCarParkingFour : MonoBehaviour 
			{
	
	public bool aiParkCheck4;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Leaving a trigger never resets aiParkCheck4; only the next entry does.
	/// </summary>
	void OnTriggerEnter(Collider obs)
	{
		if(obs.gameObject.tag == "park")
		{
			aiParkCheck4 = true;
			Debug.Log("AI BUs");
		}
		else{
			aiParkCheck4 = false;
		}
	}
}
