/*
 * Scales a fixed screen offset by the ratios of the current screen size to 787 by 472.
 */
using UnityEngine;

public class PadleControls : MonoBehaviour {
	public float  Xratio;
	public float Yratio;
	public GUITexture MyBreak;
	public GUITexture MyAcc;
	public Vector2 Myvec;
	// Use this for initialization
	void Start () 
	{
		 Xratio = Screen.width/787f;
		 Yratio = Screen.height/472f;
		 Myvec = new Vector2 (-704.1f*Xratio,-390.54f*Yratio);
		
	}
}
