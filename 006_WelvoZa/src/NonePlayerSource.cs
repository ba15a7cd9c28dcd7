/*
 * Provides the source used while no video is chosen. Each override does nothing or returns an
 * empty string, so calling a source operation on it has no effect. It reports None as its source
 * type. Only the light-beam call does any work, and that work is passing control back to the
 * caller.
 */
using System;

/// <summary>
/// 空播放源: 还没有选定视频时使用，什么也不播放
/// </summary>
public class NonePlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.None;
    }

    public override void SwitchPlayer()
    {
    }

    public override void RequestCurrentSource()
    {
    }

    public override void SetUI()
    {
    }

    public override void GetNextSource()
    {
    }

    public override void UploadHistory()
    {
    }

    public override void WifiReconnect()
    {
    }

    public override void SeekPretreat()
    {
    }

    public override string GetSeekBarTotalTime()
    {
        return string.Empty;
    }

    public override string GetSeekBarCurrentTime()
    {
        return string.Empty;
    }

    public override void Seek(float seekPosition)
    {
    }

    public override void SetSeekBarValue()
    {
    }

    public override string GetSeekBarSliderTimeStamp(float value)
    {
        return string.Empty;
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // The completion callback still runs, so a caller waiting for the light beam goes on; a
        // null callback is skipped.
        ShowLightBeamComplete?.Invoke();
    }

    public override void OnVideoEnd()
    {
    }
}
