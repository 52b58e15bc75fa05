// Stand-in for the ex2D plug-in's sprites: a blank atlas whose elements are only names, sprites that show one, soft clips and sprite fonts.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas : UnityEngine.Object
{
	readonly List<string> elements = new List<string>();

	// Each name gets its own blank element.
	public int GetIndexByName(string name)
	{
		int index = elements.IndexOf(name);
		if (index >= 0) return index;
		elements.Add(name);
		return elements.Count - 1;
	}

	public string GetElementName(int index) { return index >= 0 && index < elements.Count ? elements[index] : string.Empty; }
}

[RequireComponent(typeof(MeshRenderer))]
public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index;
	public float width = 100;
	public float height = 100;

	public Color color
	{
		get { return renderer.material.color; }
		set { renderer.material.color = value; }
	}

	public void SetSprite(exAtlas atlas, int index, bool useAtlasSize = false)
	{
		this.atlas = atlas;
		this.index = index;
	}

	public string elementName { get { return atlas == null ? string.Empty : atlas.GetElementName(index); } }
}

public class exSoftClip : MonoBehaviour
{
	public float height = 100;
	// Clipping is the renderer's work: there is no renderer here.
	public void UpdateClipList() { }
}

public class exSpriteFont : MonoBehaviour
{
	public string text = string.Empty;
}
