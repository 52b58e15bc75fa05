/*
 * Chooses a layout size from the screen aspect in Awake, so it is set before other objects' Start
 * reads it. It also derives the ratio to the 960x640 source size, a resource folder name and the
 * camera's orthographic size.
 */
using UnityEngine;

public class CameraSizeAdapter : MonoBehaviour {
		
	private Vector2 sourceSize;			//tamanho original dos assets...
	private Vector2 currentSize;		//tamanho atualizado pro device corrente...
	private Vector2 sizeRatio;			//relacao entre os 2...
	private string _resourceFolder;
	
	void Awake () {
	sourceSize = new Vector2 (960, 640);

		float width = Screen.width;
		float height = Screen.height;
		
		_resourceFolder = string.Empty;
		
		if(width/height<1.48f) {		//4:3
			currentSize = new Vector2 (1024, 768);
			_resourceFolder = "iPad";
			
		} else if(width/height>1.52f) {	//16:9
			// For a 1136x640 screen the aspect is 1.775, giving a width of 1136+1 = 1137 at height
			// 640.
			currentSize = new Vector2 ((int)(width*(640/height))+1, 640);
			_resourceFolder = "iPhone5";
		} else {
			currentSize = new Vector2 (960, 640);
		}
		
		
		sizeRatio = new Vector2 (currentSize.x/sourceSize.x, currentSize.y/sourceSize.y);
		
		camera.orthographicSize = currentSize.y/2;
	}
	
	public Vector2 getCurrentSize() {
		return currentSize;
	}
	
	public Vector2 getSizeRatio() {
		return sizeRatio;
	}
	
	public string getResourceFolder() {
		return _resourceFolder;
	}
}
