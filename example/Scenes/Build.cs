/*
 * Static helpers that each either make a GameObject or add and fill one component, then return it
 * so that scene builders can set its fields or chain further calls. Obj places a new object under
 * an optional parent with identity rotation and unit scale, and Text and Button build on it.
 * Sprite, SpriteAnim, Box and Anim add to an object they are given. Every sprite is looked up in
 * the one shared Atlas by element name, and assets load through Resources.Load under fixed folder
 * prefixes. Keepers builds the objects each scene needs and returns its LanguageManager so that
 * the scene's scripts can be wired to it.
 */
using UnityEngine;

// Helpers for writing scenes in code, as the Unity editor would hold them.
public static class B
{
	public static readonly exAtlas Atlas = new exAtlas();

	public static TextAsset Data(string name) { return (TextAsset)Resources.Load("Data/" + name); }
	public static AudioClip Sound(string id) { return (AudioClip)Resources.Load("Sounds/" + id); }

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set first so that the local values below are taken relative to it; without
		// a parent they are world values.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static GameObject Prefab(string name) { return Engine.Prefab(name); }

	public static exSprite Sprite(GameObject go, string element, float width = 100, float height = 100)
	{
		exSprite sprite = go.AddComponent<exSprite>();
		sprite.SetSprite(Atlas, Atlas.GetIndexByName(element));
		sprite.width = width;
		sprite.height = height;
		return sprite;
	}

	public static exSpriteAnimation SpriteAnim(GameObject go, params exSpriteAnimClip[] clips)
	{
		// An animation needs a sprite to draw on. If the object has none, one is made showing the
		// first frame of the first clip, so at least one clip with at least one frame is required.
		if (go.GetComponent<exSprite>() == null) Sprite(go, clips[0].frames[0]);
		exSpriteAnimation anim = go.AddComponent<exSpriteAnimation>();
		anim.animations.AddRange(clips);
		anim.defaultSprite = clips[0].frames[0];
		return anim;
	}

	public static exSpriteAnimClip Clip(string name, bool loop, int frames = 1, float frameTime = 0.1f)
	{
		string[] names = new string[frames];
		// Frame names are the clip name plus an index: Clip("Splash", false, 4) gives Splash_0,
		// Splash_1, Splash_2 and Splash_3.
		for (int i = 0; i < frames; i++) names[i] = name + "_" + i;
		return new exSpriteAnimClip(name, loop, frameTime, names);
	}

	public static TextMesh Text(GameObject parent, string name, string text = "", float x = 0, float y = 0)
	{
		TextMesh mesh = Obj(name, parent, x, y).AddComponent<TextMesh>();
		mesh.text = text;
		mesh.font = (Font)Resources.Load("Fonts/Finn");
		return mesh;
	}

	public static BoxCollider Box(GameObject go, float width, float height, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Only the width and height come from the caller; the depth is always 100.
		box.size = new Vector3(width, height, 100);
		box.isTrigger = trigger;
		return box;
	}

	// A tappable button: sprite, box collider, audio source and the given button script.
	public static T Button<T>(GameObject parent, string name, float x, float y) where T : Component
	{
		GameObject go = Obj(name, parent, x, y);
		// The sprite element comes from the button's name: "NewGame" gives "newgame_button", so
		// atlas elements for buttons must be named in lower case.
		Sprite(go, name.ToLowerInvariant() + "_button");
		Box(go, 100, 100);
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	public static Animation Anim(GameObject go, bool playAutomatically, params AnimationClip[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.clips.AddRange(clips);
		// The first clip becomes the default that Play() with no name starts; with no clips there
		// is no default.
		anim.clip = clips.Length > 0 ? clips[0] : null;
		anim.playAutomatically = playAutomatically;
		return anim;
	}

	// The objects of every scene: camera, language, sounds and music.
	public static LanguageManager Keepers(bool music)
	{
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraSizeAdapter>();

		LanguageManager language = Obj("LanguageManager").AddComponent<LanguageManager>();
		language.languageData = Data("language");

		Obj("SoundManager").AddComponent<SoundManager>().soundData = Data("sounds");

		GameObject gameMusic = Obj("GameMusic");
		gameMusic.AddComponent<MusicSingleton>();
		// Each pair is a child's object name and the sound it loads, and each child sits under
		// GameMusic with its own AudioSource.
		foreach (string[] channel in new[] { new[] { "GameEnd", "gameEnd" }, new[] { "Menu", "menu" }, new[] { "Game", "ingame" }, new[] { "LevelEnd", "ingameB" } })
			Obj(channel[0], gameMusic).AddComponent<AudioSource>().clip = Sound(channel[1]);

		// The GameMusic children above are made either way; only a true argument adds the
		// MusicManager.
		if (music) Obj("MusicManager").AddComponent<MusicManager>();
		return language;
	}
}
