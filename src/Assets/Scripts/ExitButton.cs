/*
 * Returns to the title scene from the game. It restores normal time, sends a "Home" click message,
 * then picks the scene by platform and zone in the same way ComicOutro does.
 */
using UnityEngine;

public class ExitButton : CommonButton {
	protected override void _onClick(CommonButton target) {
		// Pausing sets timeScale to 0, and the value is global, so it must be reset before the
		// scene changes.
		Time.timeScale = 1;

		MessageSender.Send("Click", "Home", "Home, Game", string.Empty, "YOUR_APP_ID", "CN");

		if(Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel("GameIntroAndroid");		
		}
		else
		{
			if(AvailableFeature.CURRENT_ZONE == AvailableFeature.USA)
			{
				Application.LoadLevel("GameIntro");		
			}
			else if(AvailableFeature.CURRENT_ZONE == AvailableFeature.LATAM)
			{
				Application.LoadLevel("GameIntroLatam");		
			}
			else if(AvailableFeature.CURRENT_ZONE == AvailableFeature.EUR)
			{
				Application.LoadLevel("GameIntroEur");		
			}
		}
    }
}
