using UnityEngine;
using Pathfinding;

public class dropdownlist : MonoBehaviour {
	public Vector3 endPoint;
	

	
	
	// Use this for initialization
	void Start () {
		// The object destroys itself after 12 seconds.
		Invoke("delet",12);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves a share of the remaining distance each frame, so it slows down as it nears
		// endPoint.
		transform.position=Vector3.Lerp(transform.position,endPoint,Time.deltaTime);
		
	}
	void delet()
	{
		
		Destroy(gameObject);
		
	}
}
