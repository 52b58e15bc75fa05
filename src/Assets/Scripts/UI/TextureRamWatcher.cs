/*
 * Draws a red debug line on each GUI pass. It shows the device model, the summed runtime memory of
 * every loaded Texture in megabytes, and the current screen resolution.
 */
using UnityEngine;

public class TextureRamWatcher : MonoBehaviour {
	
	void OnGUI ()
	{
		
		GUI.contentColor = Color.red;
		
		int total = 0;
		
			Object[] resources = Resources.FindObjectsOfTypeAll ( typeof(Texture) );
		foreach ( Texture texture in resources )
			total += Profiler.GetRuntimeMemorySize ( texture );

		GUILayout.Label ( "Device "+ SystemInfo.deviceModel + " - Textures " + total / 1024.0f / 1024.0f +" - R: "+ Screen.currentResolution.width +" "+ Screen.currentResolution.height );
	}
		
}
