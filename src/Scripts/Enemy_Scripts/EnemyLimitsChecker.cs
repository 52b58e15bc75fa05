using Mathf = UnityEngine.Mathf;

/// <summary>
/// Sends the enemy to go-back when it leaves the vertical attack band, or when the player's
/// FinnScript refuses collisions with helpers.
/// </summary>
public class EnemyLimitsChecker : UnityEngine.MonoBehaviour
{
	private void Update()
	{
		if((transform.position.y < GetComponent<EnemyAI>().minVerticalAttackLimit || transform.position.y > GetComponent<EnemyAI>().maxVerticalAttackLimit || !GetComponent<EnemyAI>().player.GetComponent<FinnScript>().canCollideWithHelpers()))
		{
			GetComponent<EnemyAI>().fsm.changeToGroup(EnemyAI.GO_BACK_STATE);
		}
	}
}
