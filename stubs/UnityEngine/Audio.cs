// Stand-in for the Unity engine's audio device: AudioSource plays clips in real time, AudioListener holds the master volume.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float time;
		public bool loop;
		float startedAt = -1, pausedAt = -1;

		// Playing from Play until the clip's length has run in real time; always while looping.
		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || pausedAt >= 0 || clip == null) return false;
				return loop || Time.realtimeSinceStartup - startedAt < clip.length - time;
			}
		}

		public void Play()
		{
			if (pausedAt >= 0 && startedAt >= 0) startedAt += Time.realtimeSinceStartup - pausedAt;
			else startedAt = Time.realtimeSinceStartup;
			pausedAt = -1;
		}
		public void Play(ulong delay)
		{
			pausedAt = -1;
			startedAt = Time.realtimeSinceStartup + delay / 44100f;
		}
		public void Stop() { startedAt = -1; pausedAt = -1; }
		public void Pause() { if (isPlaying) pausedAt = Time.realtimeSinceStartup; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
