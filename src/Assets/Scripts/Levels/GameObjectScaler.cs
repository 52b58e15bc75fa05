/*
 * At start, scales the object's local X and Y by the CameraSizeAdapter ratio, on each enabled
 * axis. With constrainProportions set, it copies the X result onto Y.
 */
using UnityEngine;

public class GameObjectScaler : MonoBehaviour {
	
	public bool constrainProportions;
	public bool scaleX = true;
	public bool scaleY = true;
	
	// Use this for initialization
	void Start () {
		Vector2 sizeRatio = Camera.mainCamera.GetComponent<CameraSizeAdapter>().getSizeRatio();
		float intoXScale = scaleX ? gameObject.transform.localScale.x*sizeRatio.x : gameObject.transform.localScale.x;
		float intoYScale = scaleY ? gameObject.transform.localScale.y*sizeRatio.y : gameObject.transform.localScale.y;
		
		if(constrainProportions)
			intoYScale = intoXScale;
		
		gameObject.transform.localScale = new Vector3(intoXScale, intoYScale, gameObject.transform.localScale.z);
	}
	
}
