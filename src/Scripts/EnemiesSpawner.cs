/*
 * Activates pooled enemies at a rate that rises with distance, from the second launch on. Enemies
 * appear only while the player is flying, can collide, is neither on fire nor frozen, and is
 * inside the min–max height band.
 */
using UnityEngine;

public class EnemiesSpawner : MonoBehaviour
{
	public GameObject player;
	public GameObject[] gameObjects;
	public float min;
	public float max;
	public float minSeconds;
	
	private GameObject[] _enemies;
	
	public float seconds = 1.0f;
	private float _currentTime;
	
	public virtual void Start () {
		// Builds twelve enemies from the first prefab and gives each one the player's PlayerAI.
		_enemies = new GameObject[12];
		for (int i = 0; i < _enemies.Length; i ++) {
			_enemies[i] = (GameObject)Instantiate(gameObjects[0]);
			_enemies[i].transform.parent = transform;
			_enemies[i].GetComponent<EnemyAI>().player = player.GetComponent<PlayerAI>();
		}
		
		_currentTime = 0.0f;
	}
	
	// Update is called once per frame
	private void Update () {
		// turnNum counts launches, so the first launch has no enemies.
		if(PlayerPrefs.GetInt("turnNum") < 2)
		{
			return;
		}
		
		if(!player.GetComponent<FinnScript>().isFlying())
		{
			return;
		}
		
		if(!player.GetComponent<FinnScript>().canCollideWithHelpers())
		{
			return;
		}
		
		if(player.GetComponent<FinnScript>().isOnFire() || player.GetComponent<FinnScript>().isFrozen())
		{
			return;
		}
		
		_currentTime += Time.deltaTime;
		// The interval shrinks linearly from seconds to minSeconds as the distance ratio goes from
		// 0 to 1; e.g. 4 and 1 at ratio 0.5 give 2.5.
		if(_currentTime > seconds - (seconds-minSeconds)*player.GetComponent<FinnScript>().getDistanceRatio())
		{
			if(player.transform.position.y > min && player.transform.position.y < max)
			{
				for(int i=0; i <_enemies.Length; i++)
				{
					// The timer resets only when an inactive enemy is found, so with all twelve in
					// use it tries again every frame.
					if(!_enemies[i].active)
					{
						_enemies[i].active = true;
						_enemies[i].transform.FindChild("Sprite").gameObject.active = true;
						_enemies[i].GetComponent<EnemyAI>().fsm.changeToGroup(EnemyAI.APPEAR_STATE);
						_currentTime = 0;
						break;
					}
				}
			}
		}
	}
}
