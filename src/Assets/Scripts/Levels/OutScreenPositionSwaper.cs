/*
 * Leapfrogs a scrolling tile: once its right edge passes the left screen edge, it jumps ahead of
 * its neighbor and raises positionSwapSignal for listeners.
 */
using UnityEngine;

public class OutScreenPositionSwaper : MonoBehaviour {
	
	public delegate void PositionSwapDelegator();
	public PositionSwapDelegator positionSwapSignal;
	public GameObject neighbor;
	// Use this for initialization
	void Start () {
		// Subscribing the empty handler keeps the delegate non-null when LateUpdate invokes it.
		positionSwapSignal += _onPositionSwap;
	}
	
	void LateUpdate() {
		Bounds bounds = GetComponentInChildren<Renderer>().bounds;
		Vector3 cameraPos = Camera.mainCamera.WorldToViewportPoint(bounds.max);
		
		if(cameraPos.x < 0) {
			// With scale 1 and the neighbor at x 2000, this gives 2998.
			float intoX = (neighbor.transform.position.x + 1000.0f*transform.localScale.x) - 2.0f*transform.localScale.x;
			transform.position =  new Vector3(intoX, transform.position.y, transform.position.z);
			positionSwapSignal();
			return;
		}
	}
	
	private void _onPositionSwap() {
	
	}
	
	void OnDestroy() {
		positionSwapSignal = null;
	}
}
