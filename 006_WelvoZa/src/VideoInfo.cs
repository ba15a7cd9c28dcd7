/*
 * Serializable data holders for video entries.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class VideoInfo
{
    public string vid;
    public string url;
    public string cover_url;
    public int format;
    public string title;
    public string desc;
    //片长
    public int duration;
    public int isLocal;
    public int vaid;
    public int hfov;
    public int stereo;
    public int projection;
}
/// <summary>
/// JsonUtility cannot read a top-level JSON array, so the list is held in a field named array
/// instead.
/// </summary>
[System.Serializable]
public class VideoList
{
    public List<VideoInfo> array;
}
