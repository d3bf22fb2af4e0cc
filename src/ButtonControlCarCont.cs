/*
 * Works like ButtonControl but with a grey tint, and the Action message is sent once on press
 * rather than on release, so holding the button does not repeat it; release only restores the
 * white colour.
 */
using UnityEngine;

public class ButtonControlCarCont : MonoBehaviour 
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
			// When target is left empty, Start must find a MatchManager in the scene, since
			// M.gameObject is read here.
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
		if(Application.loadedLevelName == "MainMenu")
		{	}
		else
		{
			renderer.material.color = new Color32(204,204,204,255);
		}
		
		target.SendMessage(Action, SendMessageOptions.DontRequireReceiver);
		Debug.Log("down");
	}
	
	void ButtonUp()
	{
		if(Application.loadedLevelName == "MainMenu")
		{}
		else
		{
			renderer.material.color = initialColor;
		}
	 	
	}
}
