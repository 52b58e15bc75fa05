/*
 * Derives build features from the fixed CURRENT_ZONE identifier. Bango and Game Center are
 * available only in the USA zone and never on Android; localization is on in every zone except
 * USA.
 */
using UnityEngine;

public class AvailableFeature : MonoBehaviour
{
	public static string USA = "com.example.jft";
	public static string EUR = "com.example.jumpingfinn";
	public static string LATAM = "com.example.latam.jumpingfinn";
	public static string CURRENT_ZONE = EUR;
	
	public static bool hasBango() {
		if(Application.platform == RuntimePlatform.Android) {
			return false;
		}
		return CURRENT_ZONE == USA;
	}
	public static bool hasGameCenter() {
		if(Application.platform == RuntimePlatform.Android) {
			return false;
		}
		return CURRENT_ZONE == USA;
	}
	
	public static bool isLocalizable(){
		return CURRENT_ZONE != USA;
	}
}
