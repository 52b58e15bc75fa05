/*
 * Deactivates the object once the right edge of its bounds lies more than a viewport width to the
 * left of the screen.
 */
using UnityEngine;

public class OutScreenActivator : MonoBehaviour {

	void Update () {
		Bounds bounds = GetComponentInChildren<Renderer>().bounds;
		Vector3 cameraPos = Camera.mainCamera.WorldToViewportPoint(bounds.max);
		if(cameraPos.x < -1 && gameObject.active) {
			
			gameObject.active = false;
			
		}
	}
}
