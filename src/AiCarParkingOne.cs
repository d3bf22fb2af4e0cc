using UnityEngine;

/// <summary>
/// Flag is set on entering any trigger tagged "park" and cleared by any other trigger.
/// </summary>
public class AiCarParkingOne : MonoBehaviour 
{

	public bool aiParkCheck1;

// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Leaving a trigger never changes the flag, so it keeps the last entry's result.
	/// </summary>
	void OnTriggerEnter(Collider obs)
	{
		if(obs.gameObject.tag == "park")
		{
			aiParkCheck1 = true;
			Debug.Log("AI BUs");
		}
		else{
			aiParkCheck1 = false;
		}
	}
}
