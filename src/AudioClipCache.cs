/*
 * Caches audio clips loaded from the Resources "sound/" folder and keeps the cache across scene
 * loads; each name is loaded once, and later calls return the stored clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioClipCache : MonoSingleton<AudioClipCache>
{

    Dictionary<string, AudioClip> audioCache = new Dictionary<string, AudioClip>();

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public AudioClip GetAudioClip(string audioName)
    {
        if (MonoSingleton<AudioClipCache>.Instance.audioCache.ContainsKey(audioName)) {

            return MonoSingleton<AudioClipCache>.Instance.audioCache[audioName];
        } 
        else{
            // A failed load stores null too, so later calls for that name return null without
            // loading again.
            AudioClip audioClip = Resources.Load("sound/" + audioName) as AudioClip;
                MonoSingleton<AudioClipCache>.Instance.audioCache[audioName] = audioClip;
                return audioClip;
        }
    }
}
