using UnityEngine;
using Pathfinding;


public class buttonwithout : MonoBehaviour {
	public string Action;
	public GameObject target;
	MatchManager M;
	// Use this for initialization
	void Start () {
		// With no target set, the message goes to the MatchManager found in the scene.
		M=FindObjectOfType(typeof(MatchManager)) as MatchManager;
		if (target == null)
			target = M.gameObject;
	}
	
	void OnMouseDown()
	{
		
		
		if(Input.touchCount == 1)
			ButtonDown();
	}
	
	void OnMouseOver()
	{
		
		
	}
	
	void OnMouseExit()
	{
		
		
	}
	
	void OnMouseUp()
	{
		
		
		// only handles if touch count is 1
		if(Input.touchCount == 1)
			ButtonUp();
		
		// this also handles it if the mouse is used
		else
			ButtonUp();
	}
	
	void ButtonDown()
	{
		
	}
	
	void ButtonUp()
	{
		// Action names the method to call; a missing receiver is not an error.
		target.SendMessage(Action, SendMessageOptions.DontRequireReceiver);
	}
}
