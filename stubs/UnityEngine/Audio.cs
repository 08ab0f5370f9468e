// Stand-in for the Unity engine: AudioListener, AudioClip and AudioSource (nothing is heard).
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

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
