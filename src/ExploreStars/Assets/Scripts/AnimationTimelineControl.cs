using UnityEngine;

public class AnimationTimelineControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays the named clip on this object's Animation component.
	/// </summary>
	public void Change(string animationName) {
		GetComponent<Animation>().Play(animationName);
	}
}
