/*
 * Each enable applies a one-shot boost. It counts the use toward four achievement tiers, adds the
 * upgrade force to the velocity with vertical speed floored at zero, sends Fly, plays a sound and
 * then disables itself so the next enable repeats it.
 */
using UnityEngine;

public class BlastronautForce : MonoBehaviour {

	public DataContainer dataContainer;	
	public AchievementsManager achievementsManager;
	
	private int count = 0;
	
	void OnEnable () {
		
		count++;
		achievementsManager.checkAchivement("achievement_blastronaut", count, true);
		achievementsManager.checkAchivement("achievement_blastronaut2", count, true);
		achievementsManager.checkAchivement("achievement_blastronaut3", count, true);
		achievementsManager.checkAchivement("achievement_blastronaut4", count, true);
		
		Vector3 force = new UnityEngine.Vector3(dataContainer.getUpgrade("BlastronautUpgrade")["forceX"],dataContainer.getUpgrade("BlastronautUpgrade")["forceY"],0);
		
		float xSpeed = rigidbody.velocity.x + force.x;
		// For example, vy -300 plus forceY 100 would be -200, so it is clamped to 0.
		float ySpeed = Mathf.Max(rigidbody.velocity.y + force.y,0);
		rigidbody.velocity = new Vector3(xSpeed, ySpeed, 0);
		
		SendMessage("Fly");
		
		SoundManager.Instance.playSound("blastronaut", this.audio);
		
		enabled = false;
	}
	
}
