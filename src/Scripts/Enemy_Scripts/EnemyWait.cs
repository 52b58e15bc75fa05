using Mathf = UnityEngine.Mathf;

/// <summary>
/// Wait state: plays the attack animation, nudges the target 50 units toward the facing side and
/// plays a dive sound. It damps speed every frame and switches to attack after 0.25 s.
/// </summary>
public class EnemyWait : UnityEngine.MonoBehaviour
{
	private float _currentTime;
	private static float MAX_TIME = .25f;
	
	private void OnEnable()
	{
		BroadcastMessage("Change", GetComponent<EnemyAI>().attackAnim);

		_currentTime = 0;

		GetComponent<EnemyAI>().targetPosition += new UnityEngine.Vector3(50*transform.localScale.x, 0, 0);

		SoundManager.Instance.playFreeSound("penguinDive", transform.position);
	}

	// Update is called once per frame
	private void Update()
	{
		_currentTime += UnityEngine.Time.deltaTime;
		
		// At 60 fps speed is multiplied by about 0.83 per frame; the Max keeps the factor at 0
		// once a frame lasts more than 0.1 s.
		GetComponent<EnemyAI>().currentSpeed *= Mathf.Max(0, 1 - UnityEngine.Time.deltaTime*10);
		if(_currentTime > MAX_TIME)
		{
			GetComponent<EnemyAI>().fsm.changeToGroup(EnemyAI.ATTACK_STATE);
		}
	}
}
