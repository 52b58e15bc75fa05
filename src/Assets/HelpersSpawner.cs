/*
 * Spawns pooled helper objects around the flying player, choosing which kind from a shuffled
 * 100-slot table weighted by each helper's upgrade probability. Start fills and shuffles the table
 * and replaces each prefab entry with a hidden instance. Update runs only while the player can
 * collide, is flying and is neither on fire nor frozen. It accumulates time scaled by the player's
 * velocity ratio, and once that passes seconds it places the current table entry's helper ahead of
 * the player inside the min–max height band.
 */
using UnityEngine;

public class HelpersSpawner : MonoBehaviour
{
	public DataContainer dataContainer;
	public PlayerAI player;
	public GameObject[] gameObjects;

	public float min;
	public float max;
	
	private float[] _ratios;
	private int _index;
	/// <summary>
	/// Each slot holds an index into gameObjects, or 9999 for an empty slot that spawns nothing.
	/// </summary>
	private int[] _alocatedGOIndex = new int[100];
	
	public float seconds = 1.0f;
	private float _currentTime;
	
	// Use this for initialization
	void Start () {
		int index = 0;
		_ratios = new float[gameObjects.Length];
			
		for(int i=0; i<_alocatedGOIndex.Length; i++)
		{
			_alocatedGOIndex[i] = 9999;
		}
		
		for (int i = 0; i < gameObjects.Length; i ++) {
			
			// The truncated prob value is how many slots this helper claims; e.g. probs 30 and 20
			// fill slots 0–29 with 0 and 30–49 with 1, leaving 50 empty.
			_ratios[i] = dataContainer.getUpgrade(gameObjects[i].name+"Upgrade")["prob"];
			for(int j=index; j<index+(int)_ratios[i]; j++)
			{
				_alocatedGOIndex[j] = i;
			}
			index += (int) _ratios[i];
		}
		
		// Swaps each slot with a random one; the Min keeps the index at 99 if Random.value returns
		// exactly 1.
		for(int i=0; i<_alocatedGOIndex.Length; i++)
		{
			int id1 = (int) Mathf.Min(Mathf.Floor(Random.value*(_alocatedGOIndex.Length)), _alocatedGOIndex.Length - 1);
			int temp = _alocatedGOIndex[i];
			_alocatedGOIndex[i] = _alocatedGOIndex[id1];
			_alocatedGOIndex[id1] = temp;
		}
	
		for (int i = 0; i < gameObjects.Length; i ++) {
			// Prefab entries are replaced by their instances, parked at x -1000 and deactivated
			// until used.
			gameObjects[i] = (GameObject)Instantiate(gameObjects[i], new Vector3(-1000,0,0), Quaternion.identity);
			gameObjects[i].transform.parent = transform;
			gameObjects[i].active = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!player.GetComponent<FinnScript>().canCollideWithHelpers())
		{
			return;
		}
		
		if(!player.GetComponent<FinnScript>().isFlying())
		{
			return;
		}
		
		if(player.GetComponent<FinnScript>().isOnFire() || player.GetComponent<FinnScript>().isFrozen())
		{
			return;
		}
		
		_currentTime += Time.deltaTime*player.GetComponent<FinnScript>().getVelocityRatio();
		
		if(_currentTime > seconds)
		{
			_currentTime = 0.0f;
			
			Vector3 rot = player.rigidbody.velocity;
			rot.Normalize();
			// The direction of travel is turned by a random angle between -45 and +45 degrees
			// about z, then scaled by 1024 in x and y to give the spawn offset.
			rot = Quaternion.Euler( 0, 0, -45+Random.value*90) * rot;
		
			Vector3 pos = player.transform.position + Vector3.Scale(rot, new Vector3(1024,1024,0));
			pos += new Vector3(0,0,transform.position.z);

			if(pos.y > min && pos.y < max)
			{
				int type = _alocatedGOIndex[_index];
				// An empty slot advances the index without spawning; a helper that is still active
				// keeps the index, so it is retried on the next tick.
				if(type < gameObjects.Length)
				{
					if(!gameObjects[type].active)
					{
						gameObjects[type].GetComponent<ActionContainer>().reset();
						gameObjects[type].transform.position = pos;
						_incrementIndex();
					}
				}
				else
				{
					_incrementIndex();
				}
	
			}
		}
	}
	
	/// <summary>
	/// Walks the table cyclically, wrapping to 0 after the last slot.
	/// </summary>
	private void _incrementIndex()
	{
		_index++;
		if(_index == _alocatedGOIndex.Length)
		{
			_index = 0;
		}
	}
	
}
