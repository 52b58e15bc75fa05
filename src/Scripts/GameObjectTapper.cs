/*
 * Sends OnMouseDown to this object when a touch begins and the touch ray's first hit is this
 * object's own non-kinematic rigidbody.
 */
using UnityEngine;

[RequireComponent(typeof (Rigidbody))]
public class GameObjectTapper : MonoBehaviour
{
	private void Update ()
	{
		// Code for OnMouseDown in the iPhone.
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.GetTouch( i );
			if (touch.phase != TouchPhase.Began)
				continue;
			
			Ray ray = Camera.main.ScreenPointToRay( touch.position );
			RaycastHit hit = new RaycastHit();
			if (!Physics.Raycast( ray, out hit ))
				continue;
			
			if (!hit.rigidbody || hit.rigidbody.isKinematic)
				continue;
			
			// Each qualifying touch in a frame sends its own message.
			if (hit.rigidbody != rigidbody)
				continue;
			
			SendMessage( "OnMouseDown" );
		}
	}
}
