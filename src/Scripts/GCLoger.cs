/*
 * On Game Center builds, enables the completion banner and authenticates the local user at start,
 * logging whether that succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GCLoger : MonoBehaviour {
	
	void Start() {
		if(AvailableFeature.hasGameCenter())
		{
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
			Social.localUser.Authenticate(ProcessAuthentication);
		}
	}
	
	void ProcessAuthentication (bool success) {
	    if (success) {
	        print("Authenticated, checking achievements");
	    } else {
	        print("Failed to authenticate");
	    }
	}
}
