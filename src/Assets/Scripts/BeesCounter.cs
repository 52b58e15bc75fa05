/*
 * Keeps a running tally: each Count call adds one to count and passes the new total to four
 * achievement checks and to the GCAchievements PENGUINS report. SummaryPopup reads count as part
 * of its stars stat.
 */
using UnityEngine;

public class BeesCounter : MonoBehaviour
{
	public AchievementsManager achievementsManager;
	public int count = 0;
	
	public void Count()
	{
		count++;
		achievementsManager.checkAchivementByEquality("achievement_penguins" , count);
		achievementsManager.checkAchivementByEquality("achievement_penguins2", count);
		achievementsManager.checkAchivementByEquality("achievement_penguins3", count);
		achievementsManager.checkAchivementByEquality("achievement_penguins4", count);
		
		GCAchievements.report(GCAchievements.PENGUINS, count);
	}
}
