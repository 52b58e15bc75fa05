// Stand-in for the Unity engine's assets and renderers: Resources, TextAsset, Texture, Font, AudioClip, Material, Renderer and TextMesh.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		internal static readonly List<Texture> loaded = new List<Texture>();
		internal Texture() { loaded.Add(this); }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
		public int frequency { get; internal set; }
		public float length { get; internal set; }
	}


	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object found)) return found;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			Object asset = file == null ? null : Read(file);
			if (asset != null) asset.name = Path.GetFileName(path);
			return cache[path] = asset;
		}

		static Object Read(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml": return new TextAsset { text = File.ReadAllText(file) };
				case ".ttf": return new Font();
				case ".png":
				{
					byte[] b = File.ReadAllBytes(file);
					// A PNG loads as a plain Texture here, not as a Texture2D as in Unity, so
					// casting the result to Texture2D fails.
					return new Texture { width = BigEndian(b, 16), height = BigEndian(b, 20) };
				}
				case ".wav":
				{
					byte[] b = File.ReadAllBytes(file);
					int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
					int data = BitConverter.ToInt32(b, 40);
					return new AudioClip { frequency = rate, length = data / (float)(rate * channels * bits / 8) };
				}
				default: return null;
			}
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		/// <summary>
		/// Nothing is unloaded here and the operation is done at once, unlike Unity, which frees
		/// the assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			if (type == typeof(Texture) || type.IsSubclassOf(typeof(Texture))) return Texture.loaded.Where(type.IsInstanceOfType).ToArray();
			return cache.Values.Where(o => o != null && type.IsInstanceOfType(o)).ToArray();
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool _enabled = true;
		[SerializeField] Material _material = new Material();
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public Material material { get { return _material; } set { _material = value; } }
		internal override void OnCopied(Component original) { _material = new Material(_material); }

		// A box at the object's world position, sized by its sprite where it has one, else by its world scale.
		public Bounds bounds
		{
			get
			{
				exSprite sprite = GetComponent<exSprite>();
				Vector3 s = transform.lossyScale;
				Vector3 size = sprite != null ? new Vector3(sprite.width * Mathf.Abs(s.x), sprite.height * Mathf.Abs(s.y), 1) : new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				return new Bounds(transform.position, size);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
	}
}
