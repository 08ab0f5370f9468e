// Stand-in for the Unity engine: AudioListener, AudioClip and AudioSource (nothing is heard; plays are counted).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		// The volume of everything, 0..1.
		public static float volume = 1f;
	}

	public sealed class AudioClip : Object
	{
		AudioClip() { }

		// No sound data is kept.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { m_Name = name };
		}
	}

	// oneShotCount and lastOneShot are the stand-in's own, for tests: every PlayOneShot call counts,
	// muted or not.
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool mute;

		public int oneShotCount;
		public AudioClip lastOneShot;

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			oneShotCount++;
			lastOneShot = clip;
		}
	}
}
