/*
 * Serves as the base for timed rides. Enabling it turns off helper collisions and the spawner,
 * starts the countdown and switches the animation. On each physics step, subclasses apply force
 * from the tap flag. When time runs out or the rider drops below verticalLimit, the earlier
 * settings are restored, Fly is sent, an optional outro spawns with three quarters of the
 * velocity, rideEnd runs and the component disables itself.
 */
using UnityEngine;

public class Rider : MonoBehaviour
{

	
	public float time;
	public string anim;
	public GameObject outro;
	public GameObject spawner;
	public float currentTime;
	public float verticalLimit;
	
	protected bool pressed;
	
	public Vector3 force;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// a tap is kept until the next physics step reads it, once
	void Update () {
		if(Input.GetButtonDown("Fire1")) pressed = true;
	}
	
	protected virtual void OnEnable () {
		GetComponent<FinnScript>().collideWithHelpers = false;
		spawner.active = false;
		currentTime = time;
		changeCameraPosition();
		BroadcastMessage("Change", anim);
	}
	
	protected virtual void changeCameraPosition() {
	
	}
	
	protected virtual void FixedUpdate() {
		
		// Returning early while paused keeps both the timer and the forces frozen.
		if(Time.timeScale == 0) {
			return;
		}
		
		currentTime-=Time.deltaTime;
		
		applyForce();
		pressed = false;
		
		
		if(currentTime<0 || transform.position.y<verticalLimit) {
			pressed = false;
			GetComponent<FinnScript>().collideWithHelpers = true;
			spawner.active = true;
			SendMessage("Fly");
			if(outro) {
				GameObject thisGO=(GameObject)Instantiate(outro,transform.position,transform.rotation);
				thisGO.rigidbody.velocity = rigidbody.velocity * 0.75f;
			}
			rideEnd();
			enabled = false;
			return;
		}
	
	}
	
	public float getCurrentTime() {
		return currentTime;
	}
	
	protected virtual void rideEnd() {
		
	}
	
	
	
	
	protected virtual void applyForce() {
	
	}
}
