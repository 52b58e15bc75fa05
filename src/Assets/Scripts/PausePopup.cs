/*
 * Pauses the game by freezing Time.timeScale and playing the "PauseIn" animation through
 * UnstopableAnimation. Resume restores the saved time scale, and reset reloads the scene at normal
 * speed. Escape also resumes once the pause animation has ended.
 */
using UnityEngine;

public class PausePopup : MonoBehaviour {
	public CommonButton resumeButton;
	public CommonButton resetButton;

	private float _timeScale;

	private bool paused = false;

	// Use this for initialization
	void Start () {
		resumeButton.clickSignal += _onResumeButtonClick;
		resetButton.clickSignal += _onResetButtonClick;
	}

	public void pause()
	{
		// Ignored while a pause animation plays or time is already frozen, so the saved scale is
		// never 0.
		if(GetComponent<UnstopableAnimation>().isPlaying)
			return;
		if(Time.timeScale == 0)
			return;
		
		// Saved so resume brings back the exact prior value, not just 1.
		_timeScale = Time.timeScale;
		Time.timeScale = 0;
		paused = true;

		// Reports the stop as an analytics message.
		MessageSender.Send ("Game_Complete", "Level 1 Success", "Game", "Game Stop During Play", "YOUR_APP_ID", "CN");
		
		GetComponent<UnstopableAnimation>().PlayAnimation("PauseIn");
	}

	public void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape) && isPaused() && GetComponent<UnstopableAnimation>().animationEnded)
		{
			_onResumeButtonClick (resumeButton);
		}
	}

	private void _onResumeButtonClick(CommonButton target)
	{
		Time.timeScale = _timeScale;
		paused = false;

		GetComponent<UnstopableAnimation>().PlayAnimation("PauseOut");
	}

	private void _onResetButtonClick(CommonButton target)
	{
		// Time scale is global and persists into the reloaded scene, so it is reset first.
		Time.timeScale = 1;
		MessageSender.Send("Click", "Reload", "Home, Game", string.Empty, "YOUR_APP_ID", "CN");
		Application.LoadLevel(Application.loadedLevelName);
	}

	public bool isPaused()
	{
		// Both conditions must hold; time frozen by another component does not count as paused
		// here.
		return Time.timeScale == 0 && paused;
	}
}
