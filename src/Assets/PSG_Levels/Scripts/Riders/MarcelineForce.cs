/*
 * Applies a one-shot boost. Each time the component is enabled, it counts the use for four
 * achievement checks, adds the upgrade's force to the velocity, sends Fly, plays a sound and
 * disables itself so that the next enable fires again.
 */
using UnityEngine;

public class MarcelineForce : MonoBehaviour {
	public DataContainer dataContainer;
	public AchievementsManager achievementsManager;
	
	private int count;
	
	void OnEnable() {
	
		count++;
		achievementsManager.checkAchivement("achievement_marceline", count, true);
		achievementsManager.checkAchivement("achievement_marceline2", count, true);
		achievementsManager.checkAchivement("achievement_marceline3", count, true);
		achievementsManager.checkAchivement("achievement_marceline4", count, true);
		
		Vector3 force = new Vector3(dataContainer.getUpgrade("MarcelineUpgrade")["forceX"],dataContainer.getUpgrade("MarcelineUpgrade")["forceY"],0);
		
		float vx = rigidbody.velocity.x + force.x;
		// Vertical speed is floored at 0; for example, vy -300 with forceY 200 gives 0.
		float vy = Mathf.Max(rigidbody.velocity.y + force.y, 0);
		
		rigidbody.velocity = new Vector3(vx, vy, 0);
		
		SendMessage("Fly");
		
		SoundManager.Instance.playSound("marceline", audio);
		enabled = false;
	}
}
