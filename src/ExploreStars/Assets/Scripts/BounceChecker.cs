/*
 * Each frame keeps this marker unrotated and 75 units below its parent, and shows it only while
 * bounceController reports the player inside and playerScript allows a bounce.
 */
using UnityEngine;

public class BounceChecker : MonoBehaviour {

	public BounceController bounceController;
	public FinnScript playerScript;
	
	void Start () {
		gameObject.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.rotation = Quaternion.identity;
		
		gameObject.transform.position = gameObject.transform.parent.position + new Vector3(0,-75,0);
		
		if(bounceController) {
			gameObject.renderer.enabled	= (bounceController.isInsideTheCollider() && playerScript.canBounce());
		} else {
			gameObject.renderer.enabled	= false;
		}
		
		
	}
}
