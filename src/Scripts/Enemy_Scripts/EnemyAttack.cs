using Mathf = UnityEngine.Mathf;

/// <summary>
/// Attack state: heads for the player's own position (offset zero) at attackSpeed and switches to
/// go on touching an object tagged "Finn".
/// </summary>
public class EnemyAttack : UnityEngine.MonoBehaviour
{
	private void OnEnable()
	{
		GetComponent<EnemyAI>().targetPosition = new UnityEngine.Vector3(0,0,0);
		GetComponent<EnemyAI>().currentSpeed = GetComponent<EnemyAI>().attackSpeed;
	}

	private void OnTriggerEnter(UnityEngine.Collider collision)
	{
		// Trigger events also reach disabled components, so this keeps the check to the attack
		// state.
		if(!this.enabled) return;
		
		if(collision.gameObject.tag != "Finn") return;
		GetComponent<EnemyAI>().fsm.changeToGroup(EnemyAI.GO_STATE);
	}
}
