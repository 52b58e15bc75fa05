/*
 * Wraps the sibling exSpriteAnimation and remembers the last label played, so Change skips a clip
 * that is already running; ResetAnimation clears that memory so the next Change always plays.
 */
using UnityEngine;

public class AnimationControl : MonoBehaviour {
	
	exSpriteAnimation spAnim;
	string lastAnim;
	
	// Use this for initialization
	void Start () {
		spAnim = GetComponent<exSpriteAnimation>();
	}
	
	public void Change(string label) {
		
		if(lastAnim == label) return;
		
		spAnim.Play(label);
		lastAnim = label;
	}
	
	public void ChangeAndStop(string label) {
		spAnim.Play(label);
		spAnim.Stop();
		lastAnim = label;
	}
	
	public void PlayCurrent() {
		spAnim.Play(lastAnim);
	}	
	
	public void TellParent(string method)  {
		SendMessageUpwards(method);
	}
	
	public void ResetAnimation() {
		
		spAnim.SetDefaultSprite();
		lastAnim = "";
	}
}
