/*
 * Base clickable button. A mouse press plays the click sound and raises clickSignal to every
 * subscriber, or, when the component is disabled, plays only the disabled sound. Subclasses
 * override _onClick, which Start subscribes alongside other listeners.
 */
using UnityEngine;

public class CommonButton : MonoBehaviour {
	public ClickDelegator clickSignal;
	public string clickSound = "mouseClick";
	public string disabledClickSound = "disabledMouseClick";

	// Use this for initialization
	void Start () {
		clickSignal += _onClick;
	}
	
	protected virtual void OnMouseDown()
	{
		if(enabled)
		{
			// An empty sound name means no sound is played.
			if(clickSound != string.Empty)
			{
				SoundManager.Instance.playSound(clickSound,audio);
			}	
			
			// Start adds _onClick, so clickSignal has at least one listener once Start has run.
			clickSignal(this);
		}
		else if(disabledClickSound != string.Empty)
		{
			SoundManager.Instance.playSound(disabledClickSound,audio);
		}
			
	}

	protected virtual void _onClick(CommonButton target)
	{

	}

	private void OnDestroy()
	{
		// Drops all subscribers so the destroyed button no longer references them.
		clickSignal = null;
	}

	public delegate void ClickDelegator(CommonButton button);
}
