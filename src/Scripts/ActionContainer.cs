/*
 * A trigger helper. When the object tagged "Finn" enters it and that object's FinnScript allows
 * collisions with helpers, the component named by action on that object is enabled. The helper
 * then either broadcasts "Change" with anim or moves 1000 units left. If it carries
 * RelativeVelocity, it also stops its sphere collider and that component and takes half the
 * entering body's velocity. reset reactivates it and restores those parts.
 */
using UnityEngine;

public class ActionContainer : MonoBehaviour
{
	public string action;
	public string anim;
	public string collisionSound;
	
	public void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.tag != "Finn")
		{
			return;	
		}
		
		if(collision.gameObject.GetComponent<FinnScript>().collideWithHelpers == false)
		{
			return;
		}
		
		// If no component with that name exists on the entering object, script is null and nothing
		// is enabled.
		MonoBehaviour script = collision.gameObject.GetComponent(this.action) as MonoBehaviour;
		
		if (script != null)
			script.enabled = true;
		
		if (this.anim != string.Empty)
		{
			this.BroadcastMessage("Change", anim);
		}
		else
		{
			// Moving it far left takes it out of play without deactivating it.
			this.transform.Translate(new Vector3(-1000, 0, 0));
		}
			
		if (GetComponent<RelativeVelocity>() != null)
		{
			this.GetComponent<SphereCollider>().enabled = false;
			this.GetComponent<RelativeVelocity>().enabled = false;
			this.rigidbody.velocity = collision.gameObject.rigidbody.velocity * 0.5f;
		}
	}
	
	public void reset()
	{
		this.gameObject.active = true;
		
		// Only helpers with RelativeVelocity get their collider and movement back, with velocity
		// zeroed and "ResetAnimation" broadcast to this object and its children.
		if (GetComponent<RelativeVelocity>() != null)
		{
			this.GetComponent<SphereCollider>().enabled = true;
			this.GetComponent<RelativeVelocity>().enabled = true;
			this.rigidbody.velocity = new Vector3();
			this.BroadcastMessage("ResetAnimation");
		}
	}
}
