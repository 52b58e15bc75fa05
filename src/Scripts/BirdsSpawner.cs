/*
 * Pre-creates a pool of ten inactive birds, each wired to the player and the feather spawner.
 */
using UnityEngine;

public class BirdsSpawner : MonoBehaviour
{
	public PlayerAI player;
	public FeathersSpawner featherSpawner;
	public GameObject bird;
	
	private GameObject[] _birds;
	
	// Use this for initialization
	void Start () {
		_birds = new GameObject[10];
		for(int i=0; i<_birds.Length; i++)
		{
			_birds[i] = (GameObject) Instantiate(bird);
			_birds[i].transform.parent = transform;
			_birds[i].GetComponent<FlyingBird>().player = player;
			_birds[i].GetComponent<FlyingBird>().featherSpawner = featherSpawner;
			_birds[i].active = false;
		}
	}
	
	/// <summary>
	/// Returns the first inactive bird, or null when all ten are active. A returned bird stays
	/// available until it is activated, so the next call hands out the same one.
	/// </summary>
	public GameObject getAvailableBird()
	{
		for(int i=0; i<_birds.Length;i++)
		{
			if(!_birds[i].active)
			{
				return _birds[i];
			}
		}
		return null;
	}
}
