/*
 * Toggles global audio between silent and full volume, sends a "Music on" or "Music off" message,
 * and shows the matching atlas sprite. Its OnMouseDown override plays no click sound and raises no
 * clickSignal.
 */
using UnityEngine;

public class MuteButton : CommonButton {
	/// <summary>
	/// Makes the sprite match whatever volume is set when the scene loads.
	/// </summary>
	private void Start()
	{
		setSprite();
	}
	
	protected override void OnMouseDown()
	{
		// Only exactly 0 turns into 1; any other value, such as 0.5, becomes 0.
		AudioListener.volume = AudioListener.volume == 0 ? 1 : 0;

		if (AudioListener.volume == 1) {
			MessageSender.Send ("Click", "Music on", "Home, Game", string.Empty, "YOUR_APP_ID", "CN");
				} else {
			MessageSender.Send ("Click", "Music off", "Home, Game", string.Empty, "YOUR_APP_ID", "CN");
				}
				
		setSprite();
	}
	
	private void setSprite()
	{
		exSprite sprite = gameObject.GetComponent<exSprite>();
		int spriteId;

		if(AudioListener.volume == 1)
		{
			spriteId = sprite.atlas.GetIndexByName("titleScreen_button_music");
		}
		else
		{
			spriteId = sprite.atlas.GetIndexByName("titleScreen_button_music_off");
		}

		sprite.SetSprite(sprite.atlas,spriteId,false);
	}
}
