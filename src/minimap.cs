/*
 * When selected in the editor, draws a yellow sphere at the camera's top-right near-plane corner.
 */
using UnityEngine;

public class minimap : MonoBehaviour {
	
	
	void OnDrawGizmosSelected() {
		Vector3 topRight =  camera.ViewportToWorldPoint(new Vector3(1, 1, camera.nearClipPlane));
		
		Gizmos.color = Color.yellow;
		
		Gizmos.DrawSphere(topRight, 0.1f);
	}
}
