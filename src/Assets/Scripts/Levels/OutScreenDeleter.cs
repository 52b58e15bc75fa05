/*
 * Works like the activator, but destroys the object once its right edge is a viewport width off to
 * the left.
 */
using UnityEngine;

public class OutScreenDeleter : MonoBehaviour {
	
	void Update () {
		Bounds bounds = GetComponentInChildren<Renderer>().bounds;
		Vector3 cameraPos = Camera.mainCamera.WorldToViewportPoint(bounds.max);
		if(cameraPos.x < -1) {
			
			gameObject.active = false;
			Destroy(gameObject);
			
		}
	}
}
