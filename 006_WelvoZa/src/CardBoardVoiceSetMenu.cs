/*
 * Volume menu that fills its slider from the system volume on Init and reports a mute change
 * whenever a new value moves the volume to or away from zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CardBoardVoiceSetMenu: BaseMenu
{
    public Action<bool> OnMuteStateChange;

    public Button AddButton;
    public Button ReduceButton;
    public SliderTimeMove progress;
    private float volume;


    public override void Init()
    {
        volume = MGVRRouter.GetSystemVolume();
        SetProgress(volume); 
    }

    public override void Release()
    {
    
    }

    /// <summary>
    /// Fires OnMuteStateChange(true) when the volume drops from above zero to exactly zero and
    /// (false) when it rises from zero; other changes only move the slider. In Init the stored
    /// volume equals the argument, so no event fires.
    /// </summary>
    public void SetProgress(float value)
    {
        if (volume > 0 && value == 0)
        {
            OnMuteStateChange.Invoke(true);
        }
       else if (volume == 0 && value > 0)
       {
            OnMuteStateChange.Invoke(false);
        }

        volume = value;

        progress.value = value;
    }
}
