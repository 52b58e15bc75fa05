/*
 * A clickable achievement icon: a mouse press passes its tip text to the subscribed handler, then
 * plays its click sound.
 */
using UnityEngine;
using Mathf = UnityEngine.Mathf;

public class AchievementButton : UnityEngine.MonoBehaviour
{
	public ClickDelegator clickSignal;
	public string tip;
	public string clickSound = "achievementButton";

	private void OnMouseDown()
	{
		clickSignal(tip);
		SoundManager.Instance.playSound(clickSound, audio);
	}

	private void OnDestroy()
	{
		// Clearing the delegate drops the references to the handler's owner.
		clickSignal = null;
	}

	public delegate void ClickDelegator(string tip);
}
