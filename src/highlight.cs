using UnityEngine;

public class highlight : MonoBehaviour {
	public int count;
	public SpriteRenderer slot;

	public GameObject arrowpoint;

	// Use this for initialization
	void Start () {
		count = 0;
		// count goes up every 0.5 seconds, starting after 1 second.
		InvokeRepeating("add",1,0.5f);

	}
	
	// Update is called once per frame
	void Update () {
		if (count % 2 == 0){

		}else if (count % 2 == 1){

		}
	}
	void add() {
		count = count +1;
	}
}
