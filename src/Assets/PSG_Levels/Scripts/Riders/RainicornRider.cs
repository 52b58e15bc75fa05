/*
 * Runs a tap-steered ride like the Monochromicorn one, but gentler. With the counter at or above
 * 0.66, the heading eases toward the upgrade angle at 1.5 per second; otherwise it eases toward
 * -0.4 radians at 0.5 per second. Speed gains only 50 units per second. The ride also shows its
 * tutorial and counts finished rides for four achievements.
 */
using UnityEngine;

public class RainicornRider : Rider {
	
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
		_angle = dataContainer.getUpgrade("RainicornUpgrade")["angle"];
		// Starting at the threshold means the ride begins in the climbing state and stays there
		// until the counter decays.
		clickCounter = 0.66f;
		tutorialsManager.showTutorial("tutorial_rainicorn");
		SoundManager.Instance.playSound("rainicorn", audio);
		GCAchievements.report(GCAchievements.RAINICORN);
	}
	
	protected override void applyForce() {
		float force = rigidbody.velocity.magnitude;
		float angle = Mathf.Atan2(rigidbody.velocity.y, rigidbody.velocity.x);
	
		if(pressed) {
			clickCounter += Time.deltaTime * 7;
		} else {
			clickCounter -= Time.deltaTime * 0.5f;
		}
		
		clickCounter = Mathf.Clamp(clickCounter, 0, 1);
		bool go = clickCounter>=0.66f;
		
		// Easing is proportional: with heading 0, target 0.4 and a 0.02 s step, the heading moves
		// by 0.012 rad.
		angle += ((go ? _angle : -0.4f) - angle) * ((go ? 1.5f : 0.5f) * Time.deltaTime);
		force+= 50 * Time.deltaTime;
		float xForce = Mathf.Cos(angle) * force;
		float yForce = Mathf.Sin(angle) * force;
		
		rigidbody.velocity = new Vector3(xForce, yForce, 0);
	}
	
	protected override void rideEnd() {
		base.rideEnd();
		
		count++;
		achievementsManager.checkAchivement("achievement_rainicorn", count, true);
		achievementsManager.checkAchivement("achievement_rainicorn2", count, true);
		achievementsManager.checkAchivement("achievement_rainicorn3", count, true);
		achievementsManager.checkAchivement("achievement_rainicorn4", count, true);
	}
}
