/*
 * Implements a ride whose pitch is steered by tapping. A counter rises with taps and decays over
 * time. While the counter is at or above 0.66, the heading eases toward the upgrade angle;
 * otherwise it eases toward that angle's negative. Speed grows by 1000 units per second
 * throughout.
 */
using UnityEngine;

public class LordMonochromicornRider : Rider {
	
	public DataContainer dataContainer;
	public GameObject particle;
	public int qty;
	public int radius;
	public float velocityRatio;
	public TutorialsManager tutorialsManager;
	public AchievementsManager achievementsManager;
	
	private int count;
	private float clickCounter;
	private float _angle;
	
	protected override void OnEnable() {
	
		base.OnEnable();
		_angle = dataContainer.getUpgrade("LordMonochromicornUpgrade")["angle"];
		clickCounter = 0.66f;
		SoundManager.Instance.playSound("lordmonochromicorn", audio);
		GCAchievements.report(GCAchievements.MONOCHROMICORN);
	
	
	}
	
	
	protected override void applyForce() {
		float force = rigidbody.velocity.magnitude;
		float angle = Mathf.Atan2(rigidbody.velocity.y, rigidbody.velocity.x);
		
		
		if(pressed) {
			// pressed lasts a single physics step per tap, so with a 0.02 s step one tap adds
			// 0.14. From 0.80, the counter falls below 0.66 after 0.28 s without taps.
			clickCounter += Time.deltaTime * 7;
		} else {
			clickCounter -= Time.deltaTime * 0.5f;
		}
		
		clickCounter = Mathf.Clamp(clickCounter, 0, 1);
		bool go = clickCounter>=0.66f;
		
		angle += ((go ? _angle : -_angle) - angle) * ((go ? 1.5f : 0.5f) * Time.deltaTime);
		force+= 1000 * Time.deltaTime;
		float xForce = Mathf.Cos(angle) * force;
		float yForce = Mathf.Sin(angle) * force;
		
		rigidbody.velocity = new Vector3(xForce, yForce, 0);
		

	}
	
	protected override void rideEnd() {
		base.rideEnd();
		count++;
	}
}
