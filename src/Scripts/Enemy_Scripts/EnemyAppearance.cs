using System;
using Mathf = UnityEngine.Mathf;

/// <summary>
/// Appear state: shows the penguin tutorial, switches to the fly animation and picks a random side.
/// It places the enemy 650 units from the player on that side, sets a random target to circle
/// toward, and switches to wait after 3 seconds.
/// </summary>
public class EnemyAppearance : UnityEngine.MonoBehaviour
{
	private float _currentTime;
	private static float MAX_TIME = 3;
	
	private void OnEnable()
	{
		TutorialsManager tutorialsManager = UnityEngine.GameObject.Find("TutorialsManager").GetComponent<TutorialsManager>();
		tutorialsManager.showTutorial("tutorial_penguin");

		BroadcastMessage("Change", GetComponent<EnemyAI>().flyAnim);

		// side is -1 or 1 with equal chance; it mirrors the sprite through the x scale.
		int side = UnityEngine.Random.value > .5f ? -1 : 1;
		
		transform.localScale = new UnityEngine.Vector3(side, 1, 1);
		_currentTime = 0;

		GetComponent<EnemyAI>().currentPosition = new UnityEngine.Vector3(650*side, 0, 0);
		// Side 1 gives target x 400, side -1 gives -350; y is random between -160 and 160.
		GetComponent<EnemyAI>().targetPosition = new UnityEngine.Vector3(side > 0 ? 400 : -350, (UnityEngine.Random.value * 320) - 160, 0);
		GetComponent<EnemyAI>().currentSpeed = GetComponent<EnemyAI>().speed;

		// Placing the enemy here puts it at its start offset on this same frame.
		transform.position = GetComponent<EnemyAI>().player.transform.position + GetComponent<EnemyAI>().currentPosition;
		rigidbody.velocity = GetComponent<EnemyAI>().player.rigidbody.velocity;

		_turnOnSprite();
	}

	private void _turnOnSprite()
	{
		UnityEngine.Transform sprite = transform.FindChild("Sprite");
		sprite.GetComponent<UnityEngine.MeshRenderer>().enabled = true;
		sprite.GetComponent<exSprite>().enabled = true;
		sprite.GetComponent<exSpriteAnimation>().enabled = true;
	}

	// Update is called once per frame
	private void Update()
	{
		_currentTime += UnityEngine.Time.deltaTime;
		if(_currentTime > MAX_TIME)
		{
			GetComponent<EnemyAI>().fsm.changeToGroup(EnemyAI.WAIT_STATE);
		}
	}
}
