// Stand-in for the Unity engine's legacy Animation: clips with events, states that run on scaled time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode = WrapMode.Once;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		internal Vector3[] keys;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public AnimationClip Event(float time, string function, string parameter = null)
		{
			events.Add(new AnimationEvent { time = time, functionName = function, stringParameter = parameter });
			return this;
		}
		// A curve on the object's local position through evenly spaced keys, from the clip's start to its end.
		public AnimationClip Move(params Vector3[] keys)
		{
			this.keys = keys;
			return this;
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal Animation owner;
		float _time;
		public float speed = 1;
		public float time { get { return _time; } set { _time = value; Sample(); } }
		internal void Sample()
		{
			if (clip.keys == null || owner == null) return;
			float t = (length > 0 ? Mathf.Clamp(_time / length, 0, 1) : 1) * (clip.keys.Length - 1);
			int i = Mathf.Min((int)t, clip.keys.Length - 2);
			owner.transform.localPosition = clip.keys[i] + (clip.keys[i + 1] - clip.keys[i]) * (t - i);
		}
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	public class Animation : Behaviour, IAnimated
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public List<AnimationClip> clips = new List<AnimationClip>();
		Dictionary<string, AnimationState> states;
		bool begun;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new Dictionary<string, AnimationState>();
					foreach (AnimationClip c in clips.Concat(clip == null ? new AnimationClip[0] : new[] { clip }))
						if (!states.ContainsKey(c.name)) states[c.name] = new AnimationState { clip = c, wrapMode = c.wrapMode, owner = this };
				}
				return states;
			}
		}

		public AnimationState this[string name] { get { return States.TryGetValue(name, out AnimationState s) ? s : null; } }
		public bool isPlaying { get { return States.Values.Any(s => s.enabled); } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			begun = true;
			foreach (AnimationState s in States.Values) s.enabled = false;
			state.enabled = true;
			state.time = 0;
			state.weight = 1;
			return true;
		}

		void IAnimated.Advance(float deltaTime)
		{
			if (!begun && playAutomatically) Play();
			begun = true;
			foreach (AnimationState s in States.Values.ToList())
			{
				if (!s.enabled || s.speed == 0 || deltaTime == 0) continue;
				float from = s.time, to = from + deltaTime * s.speed;
				s.time = to;
				foreach (AnimationEvent e in s.clip.events)
					if (e.time > from && e.time <= to || (from == 0 && e.time == 0))
						gameObject.SendMessage(e.functionName, e.stringParameter);
				if (s.time != to) continue;
				if (to >= s.length)
				{
					// After a wrap, events early in the next loop, including any at time 0, are
					// skipped here, while Unity fires them on each loop. PingPong stops at the end
					// like Once here, unlike Unity, which plays it back and forth.
					if (s.wrapMode == WrapMode.Loop) s.time = s.length > 0 ? to % s.length : 0;
					else if (s.wrapMode != WrapMode.ClampForever) { s.time = s.length; s.enabled = false; }
				}
			}
		}
	}
}
