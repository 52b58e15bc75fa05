// Stand-in for the ex2D plug-in's sprite animation: clips of named frames with frame times and events, run on scaled time.
using System.Collections.Generic;
using UnityEngine;

public class exSpriteAnimClip
{
	public string name;
	public bool loop;
	public List<string> frames = new List<string>();
	public List<float> frameTimes = new List<float>();
	public Dictionary<int, KeyValuePair<string, string>> events = new Dictionary<int, KeyValuePair<string, string>>();

	public exSpriteAnimClip(string name, bool loop, float frameTime, params string[] frames)
	{
		this.name = name;
		this.loop = loop;
		foreach (string f in frames) { this.frames.Add(f); frameTimes.Add(frameTime); }
	}

	// Sends function (with an optional string) to the object when the frame is reached.
	public exSpriteAnimClip Event(int frame, string function, string parameter = null)
	{
		events[frame] = new KeyValuePair<string, string>(function, parameter);
		return this;
	}
}

[RequireComponent(typeof(exSprite))]
public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	public string defaultSprite;
	public bool playAutomatically;

	exSpriteAnimClip current;
	int frame;
	float frameTime;
	bool playing;

	exSpriteAnimClip Find(string name, bool create)
	{
		foreach (exSpriteAnimClip clip in animations) if (clip.name == name) return clip;
		if (!create) return null;
		exSpriteAnimClip blank = new exSpriteAnimClip(name, false, 0.1f, name);
		animations.Add(blank);
		return blank;
	}

	void Start() { if (playAutomatically) PlayDefault(); }

	public exSpriteAnimClip GetCurrentAnimation() { return current ?? (animations.Count > 0 ? animations[0] : null); }

	public void Play(string name)
	{
		current = Find(name, true);
		playing = true;
		ShowFrame(0);
	}

	public void PlayDefault() { if (animations.Count > 0) Play(animations[0].name); }
	public void Stop() { playing = false; }
	public bool IsPlaying(string name) { return playing && current != null && (name == string.Empty || current.name == name); }

	public void SetFrame(string name, int index)
	{
		current = Find(name, true);
		frame = Mathf.Max(0, Mathf.Min(index, current.frames.Count - 1));
		frameTime = 0;
		Show();
	}

	public void SetDefaultSprite()
	{
		playing = false;
		current = null;
		exSprite sprite = GetComponent<exSprite>();
		if (defaultSprite != null && sprite.atlas != null) sprite.index = sprite.atlas.GetIndexByName(defaultSprite);
	}

	void Show()
	{
		exSprite sprite = GetComponent<exSprite>();
		if (sprite.atlas != null && current.frames.Count > 0) sprite.index = sprite.atlas.GetIndexByName(current.frames[frame]);
	}

	void ShowFrame(int index)
	{
		frame = index;
		frameTime = 0;
		Show();
		if (current.events.TryGetValue(index, out KeyValuePair<string, string> e)) SendMessage(e.Key, e.Value);
	}

	void Update()
	{
		if (!playing || current == null) return;
		frameTime += Time.deltaTime;
		while (playing && frameTime >= current.frameTimes[frame])
		{
			float rest = frameTime - current.frameTimes[frame];
			exSpriteAnimClip clip = current;
			if (frame + 1 < current.frames.Count) ShowFrame(frame + 1);
			else if (current.loop) ShowFrame(0);
			else { playing = false; break; }
			if (clip != current || frame == 0 && !clip.loop) break;
			frameTime = rest;
		}
	}
}
