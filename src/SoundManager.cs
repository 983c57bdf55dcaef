/*
 * Awake adds an AudioSource and makes one one-sample clip for each SE value. Play sends a clip
 * through PlayOneShot, so effects overlap rather than cut each other off. Play needs Awake to have
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound effects, played through the scene's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public enum SE {
		YES,
		NO,
		PURCHASE,
		LOSE,
		AIM_01,
		AIM_02,
		HIT_03,
		DOWN,
		GRENADE,
		RAILGUN,
		EXPLODE02,
		GATLING,
		SHOTGUN,
	}

	private static AudioSource mAudioSource;
	private static Dictionary<SE, AudioClip> mListClip = new Dictionary<SE, AudioClip>();

	void Awake() {
		mAudioSource = gameObject.AddComponent<AudioSource>();
		foreach( SE se in System.Enum.GetValues( typeof(SE) ) ) {
			mListClip[se] = AudioClip.Create( se.ToString(), 1, 1, 44100, false );
		}
	}

	public static void Play( SE se, float volume = 1f ) {
		mAudioSource.PlayOneShot( mListClip[se], volume );
	}
}
