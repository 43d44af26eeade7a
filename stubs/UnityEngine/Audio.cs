// Stand-in for Unity's audio: nothing is heard; a sound started prints what a player hears at the end of that frame.
using System.Globalization;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			if (!World.soundsStarted.Contains(this)) World.soundsStarted.Add(this);
		}

		internal string Heard()
		{
			return string.Format(CultureInfo.InvariantCulture, "sound: {0}, volume {1:0.##}{2}{3}",
				clip == null ? "none" : clip.name, volume, loop ? ", loop" : "", mute ? ", muted" : "");
		}

		public void Pause() { isPlaying = false; }

		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.Audio
{
	/// <summary>The namespace ManagedAudioPrefab imports; nothing of it is used.</summary>
	public class AudioMixer : Object { }
}
