using Mathf = UnityEngine.Mathf;

/// <summary>
/// Go state: returns to limbo 1 second after entry, while the linear move registered with it keeps
/// moving the enemy.
/// </summary>
public class EnemyGo : UnityEngine.MonoBehaviour
{
	private float _currentTime;
	private static float MAX_TIME = 1f;
	
	private void OnEnable()
	{
		_currentTime = 0;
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
