/*
 * Waits for unused assets to unload, then loads the scene named nextScreen.
 */
using UnityEngine;
using System.Collections;

public class AssetsUnloader : MonoBehaviour
{
	public string nextScreen;
	
	private IEnumerator Start()
	{
		yield return Resources.UnloadUnusedAssets();
		Application.LoadLevel(nextScreen);
	}
}
