using UnityEngine;

/// <summary>
/// Background music, played through its own AudioSource.
/// </summary>
public class BgmManager : MonoBehaviour {

	private static AudioSource mAudioSource;

	void Awake() {
		mAudioSource = gameObject.AddComponent<AudioSource>();
		mAudioSource.clip = AudioClip.Create( "BGM", 1, 1, 44100, false );
	}

	public static void Play( bool isLoop ) {
		mAudioSource.loop = isLoop;
		mAudioSource.Play();
	}

	public static void Stop() {
		mAudioSource.Stop();
	}
}
