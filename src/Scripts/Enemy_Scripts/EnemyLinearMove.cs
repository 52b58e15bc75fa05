using System;
using Mathf = UnityEngine.Mathf;

/// <summary>
/// Fixes the unit direction toward the player when enabled and rotates the enemy to match; each
/// frame it advances the offset along that direction at currentSpeed.
/// </summary>
public class EnemyLinearMove : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 _vector;
	
	private void OnEnable()
	{
		_vector = GetComponent<EnemyAI>().player.transform.position - transform.position;
		_vector.Normalize();

		// Example: player straight to the right gives 0° + 180 = 180°, and a mirrored sprite adds
		// 180 more.
		float angle = UnityEngine.Mathf.Atan2(_vector.y, _vector.x)*180/UnityEngine.Mathf.PI + 180;

		if(transform.localScale.x == -1)
		{
			angle += 180;
		}

		transform.eulerAngles = new UnityEngine.Vector3(0, 0, angle);
	}

	// Update is called once per frame
	private void Update()
	{
		GetComponent<EnemyAI>().currentPosition += _vector * GetComponent<EnemyAI>().currentSpeed * UnityEngine.Time.deltaTime;
	}
}
