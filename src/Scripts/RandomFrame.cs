using UnityEngine;

public class RandomFrame : MonoBehaviour {
	// Use this for initialization
	void Start () {
		exSpriteAnimation esa = GetComponent<exSpriteAnimation>();
		// Starts at a random frame of the current animation, so copies are not in sync.
		esa.SetFrame(esa.GetCurrentAnimation().name, (int)Mathf.Floor(esa.GetCurrentAnimation().frameTimes.Count * Random.value));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
