/*
 * Puts the promo image cached by Inters_YoyoImageCache on this object's material and rolls it in.
 * If no image has loaded, it hides yoyoObject instead.
 */
using UnityEngine;
using System.Collections;

public class Inter_YoyoHeadImage : MonoBehaviour {

		public GameObject yoyoObject;
		Texture MyTexture;

		// Use this for initialization
		void Start () {
		
				if (Inters_YoyoImageCache.bUrlLoad) {
						MyTexture = Inters_YoyoImageCache.wwwUrl.texture;
						gameObject.renderer.material.mainTexture = MyTexture;
						StartCoroutine ("YoyoBegin");
				} else {
						yoyoObject.gameObject.SetActive (false);
				}
		
		}

		IEnumerator YoyoBegin () {
						yoyoObject.animation.Play ("YoyoTyreRoll");
						yield return new WaitForSeconds (1.5f);
						// After the 1.5 s roll this pauses the whole game. GarageScript.Start
						// later sets the scale back to 1.
						Time.timeScale = 0;
		}

}
