/*
 * Turns a touched collider into a button. While exactly one touch is down, it tints on press,
 * restores white on release and then sends the Action method name to target, which defaults to the
 * MatchManager object found at Start.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour 
{
	public string Action;
	public GameObject target;
	MatchManager M;
	Color initialColor;
	// Use this for initialization
	void Start () 
	{
		initialColor = new  Color32(255, 255, 255, 255);
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
		
		if(target == null)
		{
			target = M.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	void OnMouseDown()
	{
		if(Input.touchCount == 1)
		{
			ButtonDown(); 
		}
	}
	
	void OnMouseUp()
	{
		if(Input.touchCount == 1)
		{ 
			ButtonUp();
		}
	}
	
	void ButtonDown()
	{
		// In the MainMenu scene the tint is skipped, but the release still sends the message.
		if(Application.loadedLevelName == "MainMenu")
		{	}
		else
		{
			renderer.material.color = new Color32(204,149,149,255);
		}
	}
	
	void ButtonUp()
	{
		if(Application.loadedLevelName == "MainMenu")
		{}
		else
		{
			renderer.material.color = initialColor;
		}
	 	
		// DontRequireReceiver means that a name with no matching method is ignored silently.
		target.SendMessage(Action, SendMessageOptions.DontRequireReceiver);
	}
}
