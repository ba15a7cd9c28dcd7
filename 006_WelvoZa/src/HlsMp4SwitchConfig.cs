/*
 * Holds playback state carried across a switch between HLS and MP4 sources.
 */
using System;
using System.Linq;

public class HlsMp4SwitchConfig
{
    public string LastPlayStr;
    public string CurrentPlayStr;
    public float PlayVolume;
    public float PlaybackRate;
    public bool isMutePlay;
    public bool isContainMp4;

    //判断是否包含MP4 前后任一播放地址为MP4即返回true
    public bool ContainMP4(string LastPlayStr,string CurrentPlayStr)
    {
        // Only ".mp4?" with a query string matches, so a URL ending in plain ".mp4" is not
        // counted.
        if (LastPlayStr.Contains(".mp4?") || CurrentPlayStr.Contains(".mp4?"))
        {
            return true;
        }
        return false;
    }
}
