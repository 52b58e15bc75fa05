/*
 * Measures how long instantiating 500 copies of go takes, laying them out 20 per row at 50-unit
 * spacing and printing start, end and elapsed real time.
 */
using UnityEngine;

public class SpawnerTester : MonoBehaviour {

	public GameObject go;
	
	void Start () {
	
		float before = Time.realtimeSinceStartup;
		for(int i=0; i<500; i++) {
			Instantiate(go, new Vector3(50*(i%20), 50*Mathf.Floor(i/20),0), Quaternion.identity);
		}
		float after = Time.realtimeSinceStartup;
		
		print(before+" "+after+" "+(after-before));
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
