/*
 * Loads the intro scene at start: the Android intro on Android, otherwise the one matching
 * CURRENT_ZONE. A zone with no match loads nothing.
 */
using UnityEngine;

public class GameStarter : MonoBehaviour
{
	void Start()
	{
		print(Application.platform);
		if(Application.platform == RuntimePlatform.Android) {
			Application.LoadLevel("GameIntroAndroid");
		} else {
			if(AvailableFeature.CURRENT_ZONE == AvailableFeature.USA) {
				Application.LoadLevel("GameIntro");
			} else if(AvailableFeature.CURRENT_ZONE == AvailableFeature.LATAM) {
				Application.LoadLevel("GameIntroLatam");
			} else if(AvailableFeature.CURRENT_ZONE == AvailableFeature.EUR) {
				Application.LoadLevel("GameIntroEur");
			}
		}
	}
}
