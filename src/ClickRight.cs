/*
 * Clicking this object shifts the levels transform horizontally by direction times fifteen.
 */
using UnityEngine;
public class ClickRight : MonoBehaviour {
	public Transform levels;
	public int direction;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown() {
		// For example, direction -1 moves levels 15 units left per click.
		levels.position+=new Vector3(direction * 15, 0, 0);
	}
	void Update () {
	
	}
}
