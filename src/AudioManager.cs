/*
 * Plays sound effects and background music and survives scene loads. Both volumes live in static
 * fields shared by every instance, and the bgmVolume setter also pushes its value to the
 * AudioSource on the singleton. Effects play as one-shots on an AudioSource attached to the first
 * AudioListener found. Music uses a single AudioSource on the singleton's own object, which is
 * created on first use.
 */
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager> {

    static float sfxVolume_;
    static float bgmVolume_;
    /// <summary>
    /// Cached by the first PlaySFX(AudioClip) call that finds a listener, so the scene search runs
    /// only while this is null.
    /// </summary>
    AudioListener mListener = null;


    public float sfxVolume
    {
        get { return sfxVolume_; }
        set
        {
            sfxVolume_ = value;
        }
    }

    public float bgmVolume
    {
        get { return bgmVolume_; }
        set
        {
            bgmVolume_ = value;

            AudioSource audioSource = MonoSingleton<AudioManager>.Instance.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.volume = value;
            }
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    #region Static Functions
    public static void PlaySFX(AudioSource audioSource, AudioClip audioClip)
    {
        if (audioSource != null && audioClip != null)
        {
        }
    }

    public static void PlaySFX(AudioSource audioSource, string audioName)
    {
        if (audioSource != null && !string.IsNullOrEmpty(audioName))
        {
        }
    }

    public void PlaySFX(AudioSource audioSource)
    {
        if (audioSource != null)
        {
        }
    }

    public void PlaySFX(AudioClip audioClip)
    {
        if (mListener == null)
        {
            // Only the first listener is kept, because the loop breaks on its first pass.
            AudioListener[] listeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
            if(listeners != null)
            {
                for (int i = 0; i < listeners.Length; ++i)
                {
                    mListener = listeners[i];
                    break;
                }
            }
        }

        if(mListener != null)
        {
            AudioSource audioSource = mListener.GetComponent<AudioSource>();
            if (audioSource == null)
            {
                // Adds a source to the listener's object when it has none, so the one-shot has
                // something to play on.
                audioSource = mListener.gameObject.AddComponent<AudioSource>();
            }

            audioSource.priority = 50;
            audioSource.pitch = 1.0f;
            // Volume is taken from the static sfx value right before each play.
            audioSource.volume = sfxVolume_;
            audioSource.PlayOneShot(audioClip);
        }
    }

    public static void PlayVoice(AudioClip audioClip)
    {
    }

    public void PlayBGM(string audioName, bool loop = true)
    {
        // Loads from Resources under Sound/BGM; a missing clip gives null, which
        // PlayBGM(AudioClip) ignores.
        AudioClip audioClip = Resources.Load("Sound/BGM/" + audioName) as AudioClip;
        PlayBGM(audioClip, loop);
    }

    public static void PlayBGM(AudioClip audioClip, bool loop = true)
    {
        if (audioClip != null)
        {
            AudioSource audioSource = MonoSingleton<AudioManager>.Instance.GetComponent<AudioSource>();
            if(audioSource == null)
            {
                audioSource = MonoSingleton<AudioManager>.Instance.gameObject.AddComponent<AudioSource>();
            }

            // With the same clip already set, playback resumes only if it has stopped, so a repeat
            // call does not restart the track; loop and volume keep their earlier values.
            if (audioSource.clip == audioClip)
            {
                if (audioSource.isPlaying) return;
                
                audioSource.Play();
            }
            else
            {
                audioSource.loop = loop;
                audioSource.volume = bgmVolume_;
                // Stops the old track before swapping in the new clip, which then plays with the
                // current bgm volume.
                audioSource.Stop();
                audioSource.clip = audioClip;
                audioSource.Play();
            }
        }
    }

    public void StopBGM()
    {
        AudioSource audioSource = MonoSingleton<AudioManager>.Instance.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.Stop();
        }
    }
    #endregion
}
