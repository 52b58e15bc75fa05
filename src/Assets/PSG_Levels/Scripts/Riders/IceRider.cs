/*
 * Runs an ice ride in which taps crack the rider free. Each tap adds grip, the sprite animation
 * frame shows grip as a fraction of 4, and reaching full grip ends the ride through the base Rider
 * timer. Upward velocity is damped on every physics step. Each finished ride feeds a per-instance
 * counter into four achievement checks.
 */
using System;
using UnityEngine;

public class IceRider : Rider
{
	
	public GameObject particle;
	public int qty;
	public int radius;
	public float velocityRatio;
	public TutorialsManager tutorialsManager;
	public AchievementsManager achievementsManager;
	
	private exSpriteAnimation esa;
	private int framesNum;
	private float grip;
	private float currentGrip;
	
	private int count;
	
	protected override void OnEnable() {
	
		base.OnEnable();
		tutorialsManager.showTutorial("tutorial_ice");
		grip = 4;
		currentGrip = 0;
		esa = gameObject.GetComponentInChildren<exSpriteAnimation>();
		framesNum = esa.GetCurrentAnimation().frameTimes.Count;
		// The frame index is floor(framesNum * currentGrip / grip); with 10 frames and a grip of 2
		// out of 4, that is frame 5.
		esa.SetFrame(anim, (int)Mathf.Floor(framesNum * (currentGrip/grip)));
		esa.Stop();
		SoundManager.Instance.playSound("penguinHit", audio);
	}
	
	protected override void FixedUpdate() {
		
		base.FixedUpdate();
		currentGrip = Mathf.Clamp(currentGrip , 0 , grip);
		esa.SetFrame(anim, (int)Mathf.Floor(framesNum * (currentGrip/grip)));
		
		float vx = gameObject.rigidbody.velocity.x;
		float vy = gameObject.rigidbody.velocity.y;
		
		gameObject.rigidbody.velocity = new Vector3(vx, vy > 0 ? vy - vy * Time.deltaTime : vy, gameObject.rigidbody.velocity.z);
		
		// Zeroing the timer after the base step lets the next FixedUpdate drive it negative, so
		// the ride ends one physics step later.
		if(currentGrip == grip) currentTime = 0;
	}
	
	void OnMouseDown() {
		if(!enabled || !PlayerPrefs.HasKey("tutorial_ice_ready")) return;
		SoundManager.Instance.playSound("breakIce"+Mathf.Floor(UnityEngine.Random.value * 3), audio);
		currentGrip +=20 * Time.deltaTime;
		emitParticle();
		
	}
	
	private void emitParticle() {
		GetComponent<MyParticleEmitter>().particle = particle;
		GetComponent<MyParticleEmitter>().qty = qty;
		GetComponent<MyParticleEmitter>().radius = radius;
		GetComponent<MyParticleEmitter>().velocityRatio = velocityRatio;
	
	}
	
	protected override void rideEnd() {
		base.rideEnd();
		count++;
		achievementsManager.checkAchivement("achievement_ice", count, true);
		achievementsManager.checkAchivement("achievement_ice2", count, true);
		achievementsManager.checkAchivement("achievement_ice3", count, true);
		achievementsManager.checkAchivement("achievement_ice4", count, true);
	}
}
