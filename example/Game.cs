/*
 * Boots the engine from command-line options, then drives it with typed commands. Each command
 * becomes Host input followed by frames of a fixed 1/30 s step. Boot must run first: it sets
 * Engine.Output, whose lines Lines collects, and the frame rate that Wait and drag use to turn
 * seconds into frames. Find and Show walk Engine.SceneObjects, matching paths, to pick a target or
 * to print what is on screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

// The start: does Unity's part. It loads the first scene, runs frames and turns typed commands into input.
public static class Game
{
	/// <summary>
	/// Every line written to Engine.Output since the last Boot, in order.
	/// </summary>
	public static readonly List<string> Lines = new List<string>();
	public static bool Echo = true;

	public static void Boot(params string[] args)
	{
		// With the invariant culture, Show's volume text uses '.' as the decimal point whatever
		// the machine's locale.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		int width = 960, height = 640, seed = 1;
		RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		AvailableFeature.CURRENT_ZONE = AvailableFeature.EUR;
		// Options come in pairs. An unknown option is skipped along with its value, and a last
		// option with no value is ignored: "--seed 7 --zone" sets only the seed.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string value = args[i + 1];
			switch (args[i])
			{
				case "--screen":
					// "960x640" gives 960 by 640; a value without 'x' throws when size[1] is read.
					string[] size = value.Split('x');
					width = int.Parse(size[0]);
					height = int.Parse(size[1]);
					break;
				case "--zone":
					AvailableFeature.CURRENT_ZONE = value == "USA" ? AvailableFeature.USA : value == "LATAM" ? AvailableFeature.LATAM : AvailableFeature.EUR;
					break;
				case "--platform": platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value); break;
				case "--seed": seed = int.Parse(value); break;
			}
		}
		Lines.Clear();
		// Set before Host.Configure and Engine.Start, so lines written while they run are captured
		// too.
		Engine.Output = line => { Lines.Add(line); if (Echo) Console.WriteLine(line); };
		Host.Configure(width, height, platform, seed);
		Application.targetFrameRate = 30;
		Scenes.Register();
		Engine.Start("Splash");
	}

	public static bool Quit { get { return Engine.quitRequested; } }

	static void Frame() { if (!Quit) Engine.Frame(1f / Application.targetFrameRate); }

	public static void Wait(float seconds)
	{
		// At 30 fps, Wait(0.5) runs 15 frames, while Wait(0.01) rounds to 0 and is raised to 1; a
		// quit ends the loop early.
		int frames = Mathf.Max(1, (int)Math.Round(seconds * Application.targetFrameRate));
		for (int i = 0; i < frames && !Quit; i++) Frame();
	}

	// A PATH names an object by its whole path or by the path's end.
	static bool Names(string path, string p) { return p == path || p.EndsWith("/" + path); }

	// The first active object at PATH (with an enabled collider, for a tap).
	public static GameObject Find(string path, bool tappable = false)
	{
		// With several matches, the first in SceneObjects order wins; tappable also needs an
		// enabled collider.
		foreach (GameObject go in Engine.SceneObjects())
			if (go.activeInHierarchy && Names(path, Host.PathOf(go)) && (!tappable || go.collider != null && go.collider.enabled)) return go;
		return null;
	}

	// Runs one typed command; false at the end (quit).
	public static bool Do(string command)
	{
		string[] words = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return !Quit;
		// Words needed, command included: drag needs a path and a distance, and wait, key, tap and
		// touch need one argument; show's path is optional.
		int needed = words[0] == "drag" ? 3 : words[0] == "wait" || words[0] == "key" || words[0] == "tap" || words[0] == "touch" ? 2 : 1;
		if (words.Length < needed) { Engine.Output("missing argument: " + command.Trim()); return !Quit; }
		switch (words[0])
		{
			case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "fire": Host.Fire(); Frame(); break;
			case "key":
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Frame();
				Frame();
				break;
			case "touch":
			case "tap":
			case "drag":
				// touch finds objects with or without a collider, while tap and drag need an
				// enabled one.
				GameObject target = Find(words[1], words[0] != "touch");
				if (target == null) { Engine.Output("not found: " + words[1]); break; }
				if (words[0] == "touch") { Host.Touch(target); Frame(); break; }
				// Parsing first means a bad distance throws before Host.Click, so no press is left
				// without its Release.
				float dy = words[0] == "drag" ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0; // read before the press
				Host.Click(target);
				Frame();
				if (words[0] == "drag")
				{
					// The drag spreads over half a second: at 30 fps, "drag Knob 90" moves 6 per
					// frame for 15 frames.
					int frames = Mathf.Max(1, Application.targetFrameRate / 2);
					for (int i = 0; i < frames; i++) { Host.MoveMouse(dy / frames); Frame(); }
				}
				Host.Release();
				break;
			case "show": Engine.Output(Show(words.Length > 1 ? words[1] : null)); break;
			default: Engine.Output("unknown command: " + words[0]); break;
		}
		if (Quit) Engine.Output("quit");
		return !Quit;
	}

	static bool Visible(GameObject go)
	{
		Renderer r = go.GetComponent<Renderer>();
		Camera cam = Camera.main;
		// With no main camera, every object counts as on screen.
		Vector3 v = cam == null ? new Vector3(0.5f, 0.5f, 0) : cam.WorldToViewportPoint(go.transform.position);
		bool onScreen = v.x >= -0.05f && v.x <= 1.05f && v.y >= -0.05f && v.y <= 1.05f;
		return go.activeInHierarchy && onScreen && (r == null || r.enabled && r.material.color.a > 0);
	}

	// The screen: the level, visible texts and sprites, playing sounds and GUI labels.
	public static string Show(string path = null)
	{
		StringBuilder s = new StringBuilder("level: " + Application.loadedLevelName);
		foreach (GameObject go in Engine.SceneObjects())
		{
			string p = Host.PathOf(go);
			// A filter such as "Finn" keeps Finn, Finn/Sprite, Root/Finn and Root/Finn/Sprite, but
			// not FinnSprite.
			if (path != null && !Names(path, p) && !p.StartsWith(path + "/") && !p.Contains("/" + path + "/")) continue;
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && Visible(go)) s.Append("\n" + p + ": " + text.text.Replace("\n", " / "));
			exSprite sprite = go.GetComponent<exSprite>();
			if (sprite != null && sprite.enabled && Visible(go)) s.Append("\n" + p + " = " + sprite.elementName);
			AudioSource audio = go.GetComponent<AudioSource>();
			// Volume prints with up to two decimals: 0.5 gives 0.5, and 1 gives 1.
			if (audio != null && audio.isPlaying) s.Append("\n" + p + " ♪ " + audio.clip.name + " " + audio.volume.ToString("0.##"));
		}
		foreach (string label in Host.GuiLabels()) s.Append("\nlabel: " + label);
		return s.ToString();
	}
}
