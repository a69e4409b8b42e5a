/*
 * Plays the game's music and sound effects, gated by the integer PlayerPrefs keys "sound" and
 * "music", where only the value 1 turns playback on. Start stores the component in the static
 * instance and applies the saved music and sound settings to the source arrays set in the
 * inspector. It also creates a shared AudioSource, parented to the listener camera when one is
 * set, for one-shot effects. Effects play in three ways: through that shared source, through
 * AudioSource.PlayClipAtPoint at the camera position, or through static helpers that play on a
 * source the caller passes in. A looping ticking source is created on demand and later muted,
 * unmuted or stopped, while the boost sound on this object's own AudioSource is switched by volume
 * alone.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

    /// <summary>
    /// Parent for the shared effects source, and also a required value: the Play...Sound methods
    /// log a warning instead of playing when it is unassigned.
    /// </summary>
    public Camera audio_listner_camera;
    /// <summary>
    /// Music sources that BgMusicCheck, BgMusicVolume and PauseBgMusic act on; null entries are
    /// skipped.
    /// </summary>
    public AudioSource[] awakeAudioSources;
    /// <summary>
    /// Effect sources that soundCheck starts or pauses; null entries are skipped.
    /// </summary>
    public AudioSource[] awakeSoundSources;
    public AudioClip buttonClickSound;
    public AudioClip checkPointSound;
    public AudioClip coinCollectingSound;
    public AudioClip timeTickingSound;
    public AudioClip buttonWhooshSound;
    public AudioClip buttonWrongWaySound;
    public AudioClip buttonStatAnimationSound;
    public AudioClip buttonNosPickUpSound;

    /// <summary>
    /// This object's own AudioSource, fetched in Start; the boost methods switch it by volume and
    /// never call Play or Stop.
    /// </summary>
    AudioSource NosSound;

    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static PlaySound instance;
    /// <summary>
    /// Shared source for the button, checkpoint and coin clips, created in Start.
    /// </summary>
    AudioSource Sound_AudioSource;
    /// <summary>
    /// Null until Create_TimeTicking_AudioSource runs while sound is on.
    /// </summary>
    AudioSource TimeTicking_AudioSource;
    GameObject Audio_Obj;
    // Use this for initialization
    void Start()
    {
        instance = this;
        BgMusicCheck();
        soundCheck();
        // Resets the global listener volume to full whenever this component starts.
        AudioListener.volume = 1;

        NosSound = GetComponent<AudioSource>();

        Audio_Obj = new GameObject();
        Audio_Obj.name = "Sound_AudioSource";
        Sound_AudioSource = Audio_Obj.AddComponent<AudioSource>();

        // Without a camera the shared source stays unparented, but the effect methods also check
        // the camera, so they skip it and log a warning.
        if (audio_listner_camera)
        {
            Audio_Obj.transform.parent = audio_listner_camera.transform;
            Audio_Obj.transform.position = audio_listner_camera.transform.position;
        }

    }

    // use this method to play from any other class
    public static void PlayEffect(AudioSource audioSrc, AudioClip clip = null, float volume = 1, bool loop = false)
    {
        // With loop true, the source's own clip plays through Play, and clip and volume are
        // ignored. Otherwise clip plays one-shot at volume, falling back to the source's own clip;
        // with neither, nothing plays. Example: PlayEffect(src, null, 0.5f) with src.clip set
        // plays src.clip at half volume.
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (loop)
            {
                audioSrc.Play();
            }
            else
            {
                if (clip)
                {
                    audioSrc.PlayOneShot(clip, volume);
                }
                else
                {
                    if (audioSrc.clip)
                        audioSrc.PlayOneShot(audioSrc.clip, volume);
                }
            }
        }
    }

    public static void PlayOneShot(AudioSource audioSrc, AudioClip clip = null, float volume = 1, bool loop = false)
    {
        // Passes every argument through unchanged, so it behaves exactly like PlayEffect.
        PlayEffect(audioSrc, clip, volume, loop);
    }

    public void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            // AudioSource.PlayClipAtPoint plays the clip from a temporary object at the given
            // position.
            if (clip)
                AudioSource.PlayClipAtPoint(clip, position, volume);
        }
    }

    /**
     * To toggle background music on or off
     */
    public void BgMusicCheck()
    {
        // Any stored value other than 1 pauses the music, including 0 when the key was never
        // saved. Pause keeps the playback position, so a later call with music on resumes it.
        if (PlayerPrefs.GetInt("music").Equals(1))
        {
            for (int i = 0; i < awakeAudioSources.Length; i++)
            {
                if (awakeAudioSources[i])
                {
                    awakeAudioSources[i].Play();
                }
            }
        }
        else
        {
            for (int i = 0; i < awakeAudioSources.Length; i++)
            {
                if (awakeAudioSources[i])
                {
                    awakeAudioSources[i].Pause();
                }
            }
        }
    }

    /**
     * Theme music volume is set to a lower value
     */
    public void BgMusicVolume()
    {
        // Lowers the volume to 0.15 only while music is on; no method in this class raises it
        // again.
        if (PlayerPrefs.GetInt("music").Equals(1))
        {
            for (int i = 0; i < awakeAudioSources.Length; i++)
            {
                if (awakeAudioSources[i])
                {
                    awakeAudioSources[i].volume = 0.15f;
                }
            }
        }
    }

    /**
     * To toggle sound effects on or off
     */
    public void soundCheck()
    {
        // Uses the same on and off rule as BgMusicCheck, applied to the effect sources.
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            for (int i = 0; i < awakeSoundSources.Length; i++)
            {
                if (awakeSoundSources[i])
                {
                    awakeSoundSources[i].Play();
                }
            }
        }
        else
        {
            for (int i = 0; i < awakeSoundSources.Length; i++)
            {
                if (awakeSoundSources[i])
                {
                    awakeSoundSources[i].Pause();
                }
            }
        }
    }

    public void PauseBgMusic()
    {
        // Pauses the music no matter what the "music" setting is.
        for (int i = 0; i < awakeAudioSources.Length; i++)
        {
            if (awakeAudioSources[i])
            {
                awakeAudioSources[i].Pause();
            }
        }
    }

    public void PlayButtonSound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            // The camera check stands in for the shared source being attached to the listener.
            if (buttonClickSound && audio_listner_camera)
            {
                Sound_AudioSource.PlayOneShot(buttonClickSound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayCheckPointSound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (checkPointSound && audio_listner_camera)
            {
                Sound_AudioSource.PlayOneShot(checkPointSound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayCoinCollectionSound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (coinCollectingSound && audio_listner_camera)
            {
                Sound_AudioSource.PlayOneShot(coinCollectingSound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    /// <summary>
    /// Each call replaces the "TimeTicking" child with a new one, so only one ticking source plays.
    /// </summary>
    public void Create_TimeTicking_AudioSource()
    {
        // With sound off, nothing happens and any earlier ticking source is left as it is.
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (TimeTicking_AudioSource)
            {
                // Destroy takes effect later in the frame, and the reference is overwritten
                // straight away.
                Destroy(TimeTicking_AudioSource.gameObject);
            }
            GameObject ChildObject = new GameObject();
            ChildObject.name = "TimeTicking";
            ChildObject.transform.SetParent(gameObject.transform);
            TimeTicking_AudioSource = ChildObject.AddComponent<AudioSource>();
            // With no clip assigned, the looping source still gets Play but produces no sound.
            if (timeTickingSound)
            {
                TimeTicking_AudioSource.clip = timeTickingSound;
            }
            TimeTicking_AudioSource.loop = true;
            PlayTimeTickingSound();
        }
    }

    public void PlayTimeTickingSound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (TimeTicking_AudioSource && audio_listner_camera)
            {
                TimeTicking_AudioSource.Play();
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PauseTimeTickingSound()
    {
        // Muting by volume keeps the loop running and in sync, so UnPauseTimeTickingSound only has
        // to raise the volume again.
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (TimeTicking_AudioSource)
            {
                TimeTicking_AudioSource.volume = 0;
            }
        }
    }

    public void UnPauseTimeTickingSound()
    {
        // Not gated by the sound setting. It restores volume only while the source is playing, so
        // after StopTimeTickingSound it does nothing.
        if (TimeTicking_AudioSource)
        {
            if (TimeTicking_AudioSource.isPlaying)
            {
                TimeTicking_AudioSource.volume = 1;
            }
        }
    }

    public void StopTimeTickingSound()
    {
        // After Stop, only PlayTimeTickingSound or a new Create_TimeTicking_AudioSource call
        // starts the ticking again.
        if (TimeTicking_AudioSource)
        {
            if (TimeTicking_AudioSource.isPlaying)
            {
                TimeTicking_AudioSource.Stop();
            }
        }
    }
    public void PlayWhooshSound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (buttonWhooshSound && audio_listner_camera)
            {
                // The clip plays from a temporary object left at the camera's position at call
                // time, so it does not follow the camera as it moves.
                AudioSource.PlayClipAtPoint(buttonWhooshSound, audio_listner_camera.transform.position);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }


    }
    public void PlayWrongWaySound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (buttonWrongWaySound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonWrongWaySound, audio_listner_camera.transform.position);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }


    }
    public void PlayStatAnimationSound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (buttonStatAnimationSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonStatAnimationSound, audio_listner_camera.transform.position);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }


    }

    public void PlayNosPicUpSound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
        {
            if (buttonNosPickUpSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonNosPickUpSound, audio_listner_camera.transform.position);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }


    }

    /// <summary>
    /// Only raises the volume, so the boost is heard only if NosSound is already playing.
    /// </summary>
    public void play_boost_sound()
    {
        if (PlayerPrefs.GetInt("sound").Equals(1))
            NosSound.volume = 1;
    }

    public void off_boost_sound()
    {
        // Not gated by the sound setting, so it always mutes the boost source.
        NosSound.volume = 0;
    }
}
