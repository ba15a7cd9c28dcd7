/*
 * A serializable record describing one video: id, name, file path and URI, size, a time value,
 * dimensions, a live flag and its creation time.
 */
using System;

[Serializable]
public class JVideoDescriptionInfo 
{
    public int id;
    public string name;
    public string path;
    public string uri;
    public int size;
    public string createTime;
    public long time;
    public int width;
    public int height;
    public bool live;

    /// <summary>
    /// In this parameter list time comes before size, unlike the field order, so positional calls
    /// must follow it.
    /// </summary>
    public JVideoDescriptionInfo(int id, string videoName, string path, string uri, long time, int size, int width, int height, DateTime createTime, bool live)
    {
        this.id = id;
        name = videoName;
        this.path = path;
        this.uri = uri;
        this.size = size;
        // Stores the creation time as zero-padded 24-hour text, so 2:05:09 PM gives a time part of
        // 14:05:09.
        this.createTime = createTime.ToString("yyyy-MM-dd HH:mm:ss");
        this.time = time;
        this.width = width;
        this.height = height;
        this.live = live;
    }
}
