/*
 * Plays one sound effect at a time through a single AudioSource on this singleton. Clips are
 * loaded by name from the Resources Audio folder and cached by name for later calls. PlaySound
 * stops whatever is playing, takes the clip from the cache or from Resources, and starts it. The
 * cache is emptied when the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class AudioManager : SingletonSuperMono<AudioManager>
{
    public Dictionary<string, AudioClip> AudioClipDic = new Dictionary<string, AudioClip>();
    public AudioSource sfxAudioSource;
    public AudioClip CurrentAudioClip;

    /// <summary>
    /// An AudioSource assigned in the Inspector is kept; otherwise one is added to this object.
    /// </summary>
    private void Awake()
    {
        if (!sfxAudioSource)
        {
            sfxAudioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlaySound(string name)
    {
        // Stopping first means a new sound replaces the current one rather than overlapping it.
        StopPlay();
        CurrentAudioClip = LoadLocalAudioClip(name);
        if (CurrentAudioClip != null)
        {
            sfxAudioSource.clip = CurrentAudioClip;
            sfxAudioSource.Play();
        }
        else
        {
            Debug.Log("没有数据");
        }
    }

    public void StopPlay()
    {
        // The source and CurrentAudioClip are cleared only while something is playing, so a clip
        // that has finished stays assigned.
        if (sfxAudioSource.isPlaying)
        {
            sfxAudioSource.Stop();
            sfxAudioSource.clip = null;
            CurrentAudioClip = null;
        }
    }

    /// <summary>
    /// Names already in AudioClipDic are served from it. A missing file logs and returns null
    /// without caching anything, so the next call for that name tries Resources again.
    /// </summary>
    AudioClip LoadLocalAudioClip(string name)
    {
        if (!AudioClipDic.ContainsKey(name))
        {
            // 根据文件名载入声音文件
            var clip = Resources.Load<AudioClip>("Audio/" + name);
            if (clip == null)
            {
                Debug.Log("Couldn't find AudioClip with name '" + name + "'. Are you sure the file is in a folder named 'Resources'?");
                return null;
            }
            AudioClipDic.Add(name, clip);
            return clip;
        }
        else
        {
            return AudioClipDic[name];
        }
    }

    void OnDestroy()
    {
        AudioClipDic.Clear();
    }
}
