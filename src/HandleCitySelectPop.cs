/*
 * Marks a city on the selection screen. Releasing a click on it shows the popup for its cityNo and
 * hides the other four, so at most one popup from this set stays open.
 */
using UnityEngine;

public class HandleCitySelectPop : MonoBehaviour {
		/// <summary>
		/// Only 2 through 6 match a branch in ButtonUp. Any other value leaves all five popups as
		/// they were.
		/// </summary>
		public int cityNo;
		public GameObject cityPopNo2;
		public GameObject cityPopNo3;
		public GameObject cityPopNo4;
		public GameObject cityPopNo5;
		public GameObject cityPopNo6;
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		void OnMouseDown () {
				if (Input.touchCount == 1) {
						ButtonDown ();
				}
		ButtonDown ();
		}

		void OnMouseUp () {
				if (Input.touchCount == 1) {
						ButtonUp ();
				}
		ButtonUp ();
		}

		void ButtonDown () {
	
		}

		/// <summary>
		/// For example, cityNo 4 activates cityPopNo4 and deactivates popups 2, 3, 5 and 6. The
		/// full set is written on each release, so this marker's city replaces whatever another
		/// marker opened.
		/// </summary>
		void ButtonUp () {
			if (cityNo == 2) {
				Debug.Log("city No 2");
				cityPopNo2.SetActive(true);
				cityPopNo3.SetActive(false);
				cityPopNo4.SetActive(false);
				cityPopNo5.SetActive(false);
				cityPopNo6.SetActive(false);
			} else if (cityNo == 3) {
				Debug.Log("city No 3");
				cityPopNo2.SetActive(false);
				cityPopNo3.SetActive(true);
				cityPopNo4.SetActive(false);
				cityPopNo5.SetActive(false);
				cityPopNo6.SetActive(false);
			} else if (cityNo == 4) {
				Debug.Log("city No 4");
				cityPopNo2.SetActive(false);
				cityPopNo3.SetActive(false);
				cityPopNo4.SetActive(true);
				cityPopNo5.SetActive(false);
				cityPopNo6.SetActive(false);
			} else if (cityNo == 5) {
				Debug.Log("city No 5");
				cityPopNo2.SetActive(false);
				cityPopNo3.SetActive(false);
				cityPopNo4.SetActive(false);
				cityPopNo5.SetActive(true);
				cityPopNo6.SetActive(false);
			} else if (cityNo == 6) {
				Debug.Log("city No 6");
				cityPopNo2.SetActive(false);
				cityPopNo3.SetActive(false);
				cityPopNo4.SetActive(false);
				cityPopNo5.SetActive(false);
				cityPopNo6.SetActive(true);
			}


		}
}
