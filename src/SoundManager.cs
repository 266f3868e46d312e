using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound manager.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static float VOLUME_1 = .8f;
	public static float VOLUME_2 = .65f;
	public static float VOLUME_MUSIC_BG = .3f;

	public List<AudioClip> sfx;
	public List<AudioSource> audioSources;
	public AudioSource music;

	//Data
	private PersistanceModel mData;

	private float mMusicVolume;
	
	/// <summary>
	/// The single instance is set in Awake, and it survives scene loads.
	/// </summary>
	private static SoundManager me;
	public static SoundManager getInstance() {
		return me;
	}

	/// <summary>
	/// Sets the volume of the music.
	/// </summary>
	public void SetMusicVolume() {
		if (mData.isBgOn) {
			music.volume = VOLUME_MUSIC_BG; 
		} else {
			music.volume = 0; 
		}
	}

	/// <summary>
	/// Plaies the SF.
	/// </summary>
	/// <param name="index">Index.</param>
	public void PlaySFX(int index) {

		PlaySFX(index, VOLUME_1);
	}

	/// <summary>
	/// Plaies the SF.
	/// </summary>
	/// <param name="index">Index.</param>
	public void PlaySFX(int index, float volume) {
		// mData is set in Start, so calls made before this object's Start will fail.
		if (mData.isSfxOn) {
			// A sound plays on the first idle source; if every source is busy, the sound is
			// dropped.
			foreach (AudioSource audio in audioSources) {
				if (!audio.isPlaying) {
					audio.PlayOneShot(sfx[index], volume);
					break;
				}
			}
		}
	}

	void Awake () {
		me = this;
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
		mData = MainController.Data;
		SetMusicVolume ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
