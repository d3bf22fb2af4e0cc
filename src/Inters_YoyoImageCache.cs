/*
 * Keeps one object alive across scene loads. It requests the promo config once, updates
 * yoyosamp.InterstitFreq, then downloads the promo image into the static wwwUrl. bUrlLoad tells
 * Inter_YoyoHeadImage the texture is ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Inters_YoyoImageCache : MonoBehaviour {

		private static Inters_YoyoImageCache instance;
		public static WWW wwwUrl;
		public static bool bUrlLoad;


		// Use this for initialization
		void Awake () {
				// A copy created when a scene reloads is destroyed before it can run Start, so
				// only the first instance fetches.
				if (instance != null && instance != this) {
						Destroy (this.gameObject);
						return;
				} 
		
				DontDestroyOnLoad (gameObject);
				instance = this;
				// Stays false until the image download below completes.
				bUrlLoad = false;

		
		}

		// Update is called once per frame
		void Update () {
		
		}

		IEnumerator Start () {

				WWW req = new WWW ("http://promo.example/games/init?game_id=YOUR_GAME_ID");
				yield return req;

				if (req.error == null) {
						Hashtable reqData = (Hashtable)MyMiniJSON.jsonDecode (req.text);

						Hashtable result = reqData ["result"] as Hashtable;
						Hashtable promo = (result != null) ? result ["ingame_promo"] as Hashtable : null;

						if (result != null) {
								Debug.Log ("StartYOYo");

								int newFreq = yoyosamp.InterstitFreq;
								if (result ["interstitial_freq "] != null) {		
										bool isInt = int.TryParse (result ["interstitial_freq "].ToString ().Trim (), out newFreq);
										if (isInt) {
												yoyosamp.InterstitFreq = newFreq;
										}
								}
						}						

						if (promo != null) {
								wwwUrl = new WWW (promo ["image_url"].ToString ());
								yield return wwwUrl;
								Debug.Log ("Image Loaded" + promo ["image_url"].ToString () + ".     ." + wwwUrl);
								// Set only after the image request has finished. If the config
								// request fails or has no promo, it stays false and the head image
								// hides itself.
								bUrlLoad = true;
						}
				}
		}
}
