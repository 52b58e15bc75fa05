using System;
using Mathf = UnityEngine.Mathf;

/// <summary>
/// A mouse press kills the enemy once the tutorial key exists: it adds to the bee counter, plays
/// the star animation and a random kill sound, then switches to die.
/// </summary>
public class EnemyLifeChecker : UnityEngine.MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}
	
	private void OnMouseDown()
	{
		// Mouse events also reach disabled components, so kills are limited to states that
		// register this checker.
		if(!this.enabled) return;
		if(!UnityEngine.PlayerPrefs.HasKey("tutorial_penguin_ready")) return;

		BeesCounter beesCounter = UnityEngine.GameObject.Find("BeesCounter").GetComponent<BeesCounter>();
		beesCounter.Count();

		transform.FindChild("Star").gameObject.active = true;
		transform.FindChild("Star").animation.Play();

		// The suffix is Floor(Random.value × 3), e.g. 0.5 gives "penguinKill1".
		SoundManager.Instance.playFreeSound("penguinKill"+UnityEngine.Mathf.Floor(UnityEngine.Random.value*3), transform.position);

		GetComponent<EnemyAI>().fsm.changeToGroup(EnemyAI.DIE_STATE);
	}
}
