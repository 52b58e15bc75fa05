using System;
using Mathf = UnityEngine.Mathf;

/// <summary>
/// Go-back state: flies at half attackSpeed toward a far point on the side the enemy faces, mirrors
/// the sprite, and returns to limbo after 1 second.
/// </summary>
public class EnemyGoBack : UnityEngine.MonoBehaviour
{
	private float _currentTime;
	private static float MAX_TIME = 1f;
	
	private void OnEnable()
	{
		BroadcastMessage("Change", GetComponent<EnemyAI>().flyAnim);

		_currentTime = 0;
		GetComponent<EnemyAI>().currentSpeed = GetComponent<EnemyAI>().attackSpeed/2;
		// The target uses the scale before the flip: scale x 1 gives x = 10000, with y random
		// between -200 and 200.
		GetComponent<EnemyAI>().targetPosition = new UnityEngine.Vector3(10000*transform.localScale.x, (UnityEngine.Random.value * 400) - 200, 0);
		transform.localScale = new UnityEngine.Vector3(-1*transform.localScale.x, 1, 1);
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
