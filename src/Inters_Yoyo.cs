/*
 * Requests the promo config and, when it parses, updates yoyosamp.InterstitFreq and keeps the
 * promo click URL. Clicking this object opens that URL when the network is reachable, or shows the
 * no-network popup otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inters_Yoyo : MonoBehaviour {

		private WWW wwwUrl;
		private string Click_Url;

		// Use this for initialization
		void Start () {
				ImplementInterstitial ();
		}

		void ImplementInterstitial () {
				StartCoroutine ("ImplementInters");

		}

		IEnumerator ImplementInters () {
				WWW req = new WWW ("http://promo.example/games/init?game_id=YOUR_GAME_ID");
				yield return req;

				if (req.error == null) {

						Hashtable reqData = (Hashtable)MyMiniJSON.jsonDecode (req.text);

						Hashtable result = reqData ["result"] as Hashtable;
						Hashtable promo = (result != null) ? result ["ingame_promo"] as Hashtable : null;

						if (result != null) {
								int newFreq = yoyosamp.InterstitFreq;
								if (result ["interstitial_freq "] != null) {		
										// TryParse writes 0 to newFreq when it fails, so the
										// shared frequency changes only when isInt is true.
										bool isInt = int.TryParse (result ["interstitial_freq "].ToString ().Trim (), out newFreq);
										if (isInt) {
												yoyosamp.InterstitFreq = newFreq;
										}
								}
						}

						if (promo != null) {
								// Click_Url stays null until a request succeeds and includes a
								// promo block.
								Click_Url = promo ["click_url"].ToString ();
						}

				}
		}

		void OnMouseDown () {

				// The reachability check only tells whether a network exists, not whether
				// Click_Url has been set.
				if (Application.internetReachability != NetworkReachability.NotReachable) {
						FlurryHelper.LogEvent ("Promo Clicked");
						Application.OpenURL (Click_Url);
				} else {
						ExitPause.NoNetworkpopup ();
				}


		}
}
