/*
 * Replaces the object's texture with a language-specific version when
 * AvailableFeature.isLocalizable allows it. The resource path is the camera's resource folder plus
 * "TitleScreen/" plus the texture name plus the system language name. If no such resource loads,
 * the original texture stays.
 */
using UnityEngine;

public class ImageTranslator : MonoBehaviour {

	public static string IMGS_FOLDER = "TitleScreen/";

	// Use this for initialization
	void Start () {
		if(!AvailableFeature.isLocalizable())
			return;
		
		string baseFolder = Camera.mainCamera.GetComponent<CameraSizeAdapter>().getResourceFolder();
		
		// The slash is added only for a non-empty folder. For example, texture "logo" in folder
		// "HD" with Spanish gives "HD/TitleScreen/logoSpanish".
		if(baseFolder != string.Empty)
			baseFolder += "/";
		
		string language = Application.systemLanguage.ToString ();
		string imageUrl = GetComponent<MeshRenderer>().material.mainTexture.name;

		Texture specificLanguageImage = (Texture)Resources.Load(baseFolder + IMGS_FOLDER + imageUrl + language);
		print (baseFolder + IMGS_FOLDER + imageUrl + language);
		if(specificLanguageImage != null)
		{
			GetComponent<MeshRenderer>().material.mainTexture = specificLanguageImage;
		}
	}
}
