/*
 * Places clouds ahead of the flying player, using a small ring of reused instances of the first
 * prefab.
 */
using UnityEngine;

public class CloudsSpawner : MonoBehaviour
{
	public FinnScript player;
	public GameObject[] gameObjects;
	public float min;
	public float max;

	public float seconds = 1.0f;
	
	private GameObject[] _clouds;
	private int _cloudsIndex;
	private float _currentTime;

	// Use this for initialization
	void Start () {
		// The pool covers about 1.1 seconds of spawns; e.g. seconds 0.25 gives ceil(4.4) = 5
		// clouds, and the oldest is reused when the index wraps.
		_clouds = new GameObject[Mathf.CeilToInt(1.1f/seconds)];
		for (int i = 0; i < _clouds.Length; i ++) {
			_clouds[i] = (GameObject)Instantiate(gameObjects[0]);
			_clouds[i].transform.parent = transform;
			_clouds[i].active = false;
		}

		_currentTime = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		if(!player.isFlying())
		{
			return;
		}
		
		// Time is scaled by the velocity ratio, so faster flight spawns clouds more often.
		_currentTime += Time.deltaTime*player.getVelocityRatio();
		if(_currentTime > seconds)
		{
			_currentTime = 0.0f;
			
			Vector3 rot = player.rigidbody.velocity;
			rot.Normalize();
			rot = Quaternion.Euler( 0, 0, -45+Random.value*90) * rot;
		
			Vector3 pos = player.transform.position + Vector3.Scale(rot, new Vector3(1024,1024,0));
			pos += new Vector3(0,0,transform.position.z);
			// A point outside the min–max band is skipped without advancing the ring, though the
			// timer has already been reset.
			if(pos.y > min && pos.y < max)
			{
				_clouds[_cloudsIndex].transform.position = pos;
				_clouds[_cloudsIndex].active = true;
				_cloudsIndex++;
				if(_cloudsIndex == _clouds.Length)
				{
					_cloudsIndex = 0;
				}
			}
		}
	}
}
