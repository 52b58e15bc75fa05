/*
 * A one-shot control: the first mouse-down plays a click sound and the parent's "AchievementsOut"
 * animation, then opens the upgrades popup. wasUsed makes later presses do nothing.
 */
using UnityEngine;

public class UpgradesButton : MonoBehaviour
{
	public PopupManager popupManager;
	public Animation parentAnimation;
	
	private bool wasUsed;

    private void OnMouseDown()
    {
        if (this.wasUsed == true)
        {
            return;
        }

        SoundManager.Instance.playSound("mouseClick", this.audio);
        this.parentAnimation.Play("AchievementsOut");
		this.popupManager.showUpgradesPopup();
		
		this.wasUsed = true;
    }
}
