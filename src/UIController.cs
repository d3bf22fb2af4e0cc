/*
 * Toggles whether the HUD controls can be dragged and shows that state with a text colour.
 * RevertUI puts the throttle, brake and wheel back at fixed local positions.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	public bool draggable = false; //false locked
	public TextMesh SetColor;
	
	public Transform throttle;
	public Transform brake;
	public Transform wheel;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log(draggable);
	}
	
	void SetUI () {
	
		// Red means dragging is on; UIDragger reads this flag before moving anything.
		draggable = !draggable;
		
		if (draggable == true)
			SetColor.color = Color.red;
		else
			SetColor.color = Color.white;	
	}
	
	void RevertUI () {
		
		throttle.localPosition = new Vector3(-8.5f, -4f, 1f);
		brake.localPosition = new Vector3(-6f, -4, 1f);
		wheel.localPosition = new Vector3(7.5f, -3.5f, 1);
	}
}
