/*
 * Plays an Animation clip by advancing its normalized time with Time.realtimeSinceStartup, so it
 * keeps moving even when Time.timeScale is 0. PlayAnimation must run first to set _currState.
 * Update then accumulates real time until the clip length, marks animationEnded and disables the
 * state.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class UnstopableAnimation : MonoBehaviour {

	private float _timeAtLastFrame;
	private float _timeAtCurrentFrame;	
	private float deltaTime;
	private AnimationState _currState;
	public bool isPlaying;
	public bool animationEnded = true;
	private float _accumTime;

	

	void Update () {

		_timeAtCurrentFrame = Time.realtimeSinceStartup;
		// The last-frame time updates every frame even when idle, so a new clip's first step uses
		// only one frame's gap.
		deltaTime = (_timeAtCurrentFrame - _timeAtLastFrame);
		_timeAtLastFrame =  _timeAtCurrentFrame;
		
		if(isPlaying) AnimationUpdate();
	}
	
	private void AnimationUpdate()
	{
		_accumTime += deltaTime;
		
		_currState.normalizedTime = _accumTime/_currState.length;
		
		if(_accumTime >= _currState.length)
		{
			OnAnimationCompleted();
			_currState.enabled = false;
			isPlaying = false;
		}
	}
	
	public void PlayAnimation(string animationName)
	{	
		_accumTime = 0;
		_currState = animation[animationName];
		_currState.weight = 1;
		_currState.blendMode = AnimationBlendMode.Blend;
		_currState.wrapMode = WrapMode.Once;
		_currState.normalizedTime = 0;
		
		_currState.enabled = true;
		isPlaying = true;
		animationEnded = false;
	}
	
	internal void OnAnimationCompleted()
	{
		animationEnded = true;
	}
}
