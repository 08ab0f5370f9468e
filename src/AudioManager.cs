using UnityEngine;

/// <summary>
/// Plays the game's sounds. Menu sounds go through menuSource and always play; game sounds go
/// through gameSource, which MuteAllGameSounds and UnMuteAllGameSounds switch. Game sounds start
/// muted until MenuManager turns them on.
/// </summary>
public class AudioManager : MonoBehaviour {

	private static AudioManager m_Instance;

	public static AudioManager Instance{
		get{
			return m_Instance;
		}
	}

	public AudioClip painSound;
	public AudioClip openGiftSound;
	public AudioClip openGiftCoinSound;
	public AudioClip newHatchSound;
	public AudioClip beforeHatchSound;
	public AudioClip newspaperSpinSound;
	public AudioClip newspaperLandSound;

	public AudioSource menuSource;
	public AudioSource gameSource;

	void Awake(){
		m_Instance = this;

		if(menuSource == null){
			menuSource = gameObject.AddComponent<AudioSource>();
		}
		if(gameSource == null){
			gameSource = gameObject.AddComponent<AudioSource>();
		}
		gameSource.mute = true;
	}

	public void PlaySound(AudioClip clip, bool menuSound, float volume){
		if(clip == null){
			return;
		}
		if(menuSound){
			menuSource.PlayOneShot(clip, volume);
		}else{
			gameSource.PlayOneShot(clip, volume);
		}
	}

	public void MuteAllGameSounds(){
		gameSource.mute = true;
	}

	public void UnMuteAllGameSounds(){
		gameSource.mute = false;
	}
}
