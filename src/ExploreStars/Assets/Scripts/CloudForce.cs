/*
 * Applies the same one-shot boost as BlastronautForce, using the cloud upgrade, achievements and
 * sound. It counts the use, adds the force with vertical speed floored at zero, sends Fly and then
 * disables itself until re-enabled.
 */
using UnityEngine;

public class CloudForce : MonoBehaviour {

	public DataContainer dataContainer;	
	public AchievementsManager achievementsManager;
	
	/// <summary>
	/// The count persists across uses because the component is only disabled, never reset here.
	/// </summary>
	private int count = 0;
	
	void OnEnable () {
		
		count++;
		achievementsManager.checkAchivement("achievement_cloud", count, true);
		achievementsManager.checkAchivement("achievement_cloud2", count, true);
		achievementsManager.checkAchivement("achievement_cloud3", count, true);
		achievementsManager.checkAchivement("achievement_cloud4", count, true);
		
		Vector3 force = new UnityEngine.Vector3(dataContainer.getUpgrade("CloudUpgrade")["forceX"],dataContainer.getUpgrade("CloudUpgrade")["forceY"],0);
		
		float xSpeed = rigidbody.velocity.x + force.x;
		float ySpeed = Mathf.Max(rigidbody.velocity.y + force.y,0);
		rigidbody.velocity = new Vector3(xSpeed, ySpeed, 0);
		
		SendMessage("Fly");
		
		SoundManager.Instance.playSound("cloud", this.audio);
		
		enabled = false;
	}
	
}
