/*
 * Reloads the currently loaded scene when clicked, restarting it.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour {
	void OnMouseDown()
	{
		Application.LoadLevel (Application.loadedLevelName);
	}
}
