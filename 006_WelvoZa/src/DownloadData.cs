/*
 * Serializable description of one download source: its URL and URL type plus media type, usage
 * code, bit rate, size and content id.
 */
using System;
using UnityEngine;

[Serializable]
public class DownloadData
{
    public string urlType;//已传递的URL类型  下载的URL
    public string url;//视频下载的加密URL

    public string mediaType;
    public string usageCode;
    public string codeRate;
    public string mediaSize;
    public string rateDesc;
    public string contId;
}
