using UnityEngine;

public class PointToEnd : MonoBehaviour {
	public Transform end;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns to face end every frame. The direction is zero when both local positions coincide.
		Vector3 _direction = end.localPosition - transform.localPosition;

		Quaternion _lookRotation = Quaternion.LookRotation(_direction);

		transform.rotation = _lookRotation;


	}    
}
