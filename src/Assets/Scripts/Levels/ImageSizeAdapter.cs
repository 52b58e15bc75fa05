/*
 * At start, optionally replaces the main texture with a same-named one from the layout's resource
 * folder when that texture loads. It then stretches the exSprite to the full current layout size.
 */
using UnityEngine;

public class ImageSizeAdapter : MonoBehaviour {
	
	public bool changeTexture;
	
	void Start() {
	
		string folder = Camera.mainCamera.GetComponent<CameraSizeAdapter>().getResourceFolder();
		
		if(changeTexture && folder!=string.Empty) {
			string fileName = renderer.material.mainTexture.name;
			Texture resTexture = (Texture)Resources.Load(folder+"/"+fileName);
			if(resTexture!=null) {
			
				renderer.material.mainTexture = resTexture;
			}
		}
		
		Vector2 currentSize = Camera.mainCamera.GetComponent<CameraSizeAdapter>().getCurrentSize();
		GetComponent<exSprite>().width = currentSize.x;
		GetComponent<exSprite>().height = currentSize.y;
	}
}
