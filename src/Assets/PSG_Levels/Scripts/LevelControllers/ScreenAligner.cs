/*
 * Places the object at one of eight edge or corner anchors of the adapted screen when it starts.
 * The chosen Position becomes a pair of signs, and each sign multiplies half of the
 * CameraSizeAdapter's current size on its axis.
 */
using UnityEngine;

public class ScreenAligner : MonoBehaviour {
	
	public enum Position {
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		BottomLeft,
		Left,
		TopLeft
	};
	
	public Position position;
	
	// Use this for initialization
	void Start () {
		float ix=0,iy=0;
	
		switch(position) {
		case Position.Top:
			iy = 1;
			break;
		case Position.TopRight:
			iy = 1;
			ix = 1;
			break;
		case Position.Right:
			ix = 1;
			break;
		case Position.BottomRight:
			iy = -1;
			ix = 1;
			break;
		case Position.Bottom:
			iy = -1;
			break;
		case Position.BottomLeft:
			iy = -1;
			ix = -1;
			break;
		case Position.Left:
			ix = -1;
			break;
		case Position.TopLeft:
			iy = 1;
			ix = -1;
			break;
		default:
		
			break;
		}
		
		Vector2 currentSize = Camera.mainCamera.GetComponent<CameraSizeAdapter>().getCurrentSize();
		
		// With Position.TopRight and a 1024x768 current size, this gives local (512, 384) and
		// keeps z.
		gameObject.transform.localPosition = new Vector3(currentSize.x/2*ix, currentSize.y/2*iy, gameObject.transform.localPosition.z);
		
	}
	
}
