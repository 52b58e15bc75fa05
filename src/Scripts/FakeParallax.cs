/*
 * Each frame shifts the object, on each enabled axis, by the camera's movement since the last
 * frame times z/512, with the factor capped at 1. For example, at z 256 the object follows half
 * the camera motion, and at z 512 or more it follows the motion fully.
 */
using UnityEngine;

public class FakeParallax : MonoBehaviour {
	
	Vector3 oldCameraPosition;
	
	/// <summary>Parallax for both x and y axis (10% distance the achor point equals to 10% camera movement)</summary>
	public bool parallaxInX = true, parallaxInY = true;
	
	void Start() 
	{
		oldCameraPosition = Camera.mainCamera.transform.position;
	}
	
	void Update() 
	{
		float h = Mathf.Min(transform.position.z, 512);
		
		float x = parallaxInX ? transform.position.x + 
					(Camera.mainCamera.transform.position.x - oldCameraPosition.x) 
					* (h/512) : transform.position.x;
		float y = parallaxInY ? transform.position.y + 
					(Camera.mainCamera.transform.position.y - oldCameraPosition.y) 
					* (h/512) : transform.position.y;
		
		transform.position = new Vector3(x, y, transform.position.z);
		
		oldCameraPosition = Camera.mainCamera.transform.position;
	}
}
