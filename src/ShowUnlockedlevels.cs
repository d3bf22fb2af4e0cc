using UnityEngine;

/// <summary>
/// Holds an image cache reference and has no behaviour of its own.
/// </summary>
public class ShowUnlockedlevels : MonoBehaviour {
	public Inters_YoyoImageCache yoyoimage;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
