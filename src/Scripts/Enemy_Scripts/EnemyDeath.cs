using Mathf = UnityEngine.Mathf;

/// <summary>
/// Die state: plays the explosion animation, keeps pace with the player and returns to limbo after
/// 1 second.
/// </summary>
public class EnemyDeath : UnityEngine.MonoBehaviour
{
	private float _currentTime;
	private static float MAX_TIME = 1f;
	
	private void OnEnable()
	{
		BroadcastMessage("Change", GetComponent<EnemyAI>().explosionAnim);

		_currentTime = 0;

		rigidbody.velocity = GetComponent<EnemyAI>().player.rigidbody.velocity;
	}

	// Update is called once per frame
	private void Update()
	{
		_currentTime += UnityEngine.Time.deltaTime;
		if(_currentTime > MAX_TIME)
		{
			GetComponent<EnemyAI>().fsm.changeToGroup(EnemyAI.LIMBO_STATE);
		}
	}
}
