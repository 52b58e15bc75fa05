/*
 * On start, records its configured achievement and reports the princess Game Center achievement.
 */
using UnityEngine;

public class AchievementTrigger : MonoBehaviour {
	public AchievementsManager achievementsManager;
	public string achievementId;
	
	void Start() {
		achievementsManager.achieve(achievementId);
		GCAchievements.report(GCAchievements.PRINCESS);
	}
	
	void Update() {
		
	}
}
