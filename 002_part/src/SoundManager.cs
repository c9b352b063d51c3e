/*
 * Scene-wide audio player with one looping background source and one source for short effects,
 * reached through a lazily found static Instance. Effects are chosen by SoundClipName, whose value
 * indexes sfxClips. Mute and Resume toggle isSoundEnabled, which gates new effects.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource mainMenuBGMAudioSource;
    public AudioSource sfxAudioSource;
    public AudioClip[] bgmClips;
    public AudioClip[] sfxClips;
	public bool isSoundEnabled = true;

    public enum SoundClipName
    {
        HandRubbing, // 0
        MudCrack, // 1
        Celebration, // 2
        WaterPot, // 3
        Shimmer, // 4
        Tap, // 5
        Loose, // 6
        Hammer, // 7
        GoFrying, // 8
        Bellow, // 9
        OverBurn, // 10
        PopUp // 11
    }

    private static SoundManager instance;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Found by scanning the scene on first access; it stays null if no SoundManager
                // exists.
                instance = FindObjectOfType(typeof (SoundManager)) as SoundManager;
            }

            return instance;
        }
    }

    void Awake ()
    {
		sfxAudioSource.maxDistance = 5;
		sfxAudioSource.minDistance = 5;
		PlayMainMenuBGMClip ();
    }
    
    public void PlayMainMenuBGMClip ()
    {
        mainMenuBGMAudioSource.clip = bgmClips [0];
		mainMenuBGMAudioSource.volume = 0.6f;
		mainMenuBGMAudioSource.loop = true;
		if (!mainMenuBGMAudioSource.isPlaying){
			mainMenuBGMAudioSource.Play ();
		}
    }

    public void StopAudioSource (AudioSource source)
    {
        source.Stop ();
    }

    public void PlaySFXClip (SoundClipName clipIndex, bool loop = false)
    {  
		// The enum value is the array index, so Tap is 5 and plays sfxClips[5].
		sfxAudioSource.clip = sfxClips [(int)clipIndex];
		sfxAudioSource.loop = loop;
		// Playback starts only when sound is enabled and the source is idle.
		if (isSoundEnabled && !sfxAudioSource.isPlaying){
			sfxAudioSource.Play ();
		}
    }

	public void PlayPlayerSFXClip (int clipIndex, bool loop,int volume)
	{      
	}

	public void StopAllSounds (){
		mainMenuBGMAudioSource.Stop ();
		sfxAudioSource.Stop ();
	}	
	public void MuteAllSounds (){
		// The guard makes repeated calls do nothing; background music is paused, while effects are
		// silenced by setting their volume to zero.
		if (isSoundEnabled) {
			isSoundEnabled = false;
			mainMenuBGMAudioSource.Pause ();
			sfxAudioSource.volume = 0;
		}
	}
	
	public void ResumeAllSounds (){
		if (!isSoundEnabled) {
			isSoundEnabled = true;
			if (!mainMenuBGMAudioSource.isPlaying){
				mainMenuBGMAudioSource.Play ();
			}
			sfxAudioSource.volume = 1;
		}
	}
}
