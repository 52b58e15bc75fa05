/*
 * Shows a localized loading text, waits one second, unloads unused assets, then loads nextScreen.
 * Start runs as a coroutine so these steps follow each other.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	public string nextScreen;
	public LanguageManager languageManager;
	public TextMesh loaderText;
	
	private IEnumerator Start()
	{

		// On a 768-high screen the text is moved to y -320.
		if(Camera.mainCamera.GetComponent<CameraSizeAdapter>().getCurrentSize().y == 768)
			loaderText.transform.localPosition = new Vector3(loaderText.transform.localPosition.x,-320,loaderText.transform.localPosition.z);
		loaderText.text = languageManager.getText ("loading");
		languageManager.changeFont (loaderText);
		yield return new WaitForSeconds(1.0f);

		// Yielding the unload operation delays the scene load until unloading has finished.
		yield return Resources.UnloadUnusedAssets ();

		Application.LoadLevel (nextScreen);	
	}
}
