using UnityEngine;

public class RandomFrame : MonoBehaviour {
	// Use this for initialization
	void Start () {
		exSpriteAnimation spine = GetComponent("exSpriteAnimation") as exSpriteAnimation;
		spine.SetFrame(spine.GetCurrentAnimation().name, (int)Mathf.Floor(spine.GetCurrentAnimation().frameTimes.Count * Random.value));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
