/*
 * Replaces the end of the comic with a return to the title scene. Android always gets its own
 * scene; other platforms choose among the USA, LATAM and EUR scenes by
 * AvailableFeature.CURRENT_ZONE. It then unloads unused assets.
 */
using UnityEngine;

public class ComicOutro : ComicIntro {
	public override void onAnimationEnd()
	{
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

		Resources.UnloadUnusedAssets();
	}
}
