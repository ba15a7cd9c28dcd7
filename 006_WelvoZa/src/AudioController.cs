/*
 * Plays one of three UI sound effects through the AudioSource on this object, as a singleton other
 * scripts can reach. PlayAudioByType maps each sound type to a fixed index in audioClips, so the
 * list needs at least three entries in that order.
 */
using System.Collections.Generic;
using UnityEngine;


public class Audiocontroller : SingletonMono<Audiocontroller>
{
    public List<AudioClip> audioClips = new List<AudioClip>();
    private AudioSource myAudio;

    private void Start()
    {
        // myAudio stays null until Start runs, so a PlayAudioByType call made earlier would fail.
        myAudio = transform.GetComponent<AudioSource>();
    }

    public void PlayAudioByType(MyAduioType audioType)
    {
        switch (audioType)
        {
            //首页入场的
            case MyAduioType.Enter:
                // Each case plays only when the source is silent, so a request made while any clip
                // is still playing is dropped rather than layered. Types not handled by the switch
                // play nothing.
                if (!myAudio.isPlaying)
                {
                    myAudio.PlayOneShot(audioClips[0]);
                }
                break;
            //点击按钮
            case MyAduioType.ClickUp:
                if (!myAudio.isPlaying)
                {
                    myAudio.PlayOneShot(audioClips[1]);
                }
                break;
            //滑动
            case MyAduioType.Swipe:
                if (!myAudio.isPlaying)
                {
                    myAudio.PlayOneShot(audioClips[2]);
                }
                break;
        }
    }
}
