/*
 * Builds the JSON play description for an HLS master playlist from URL entries. Each entry becomes
 * one AV variant with a URL and a bitrate. The list is wrapped with fixed mixed-playlist and
 * stream-type fields, serialized with Unity's JsonUtility, logged and returned.
 */
using System.Collections.Generic;
using IxvoRa.Method;
using WelvoZa;
using UnityEngine;
using IxvoRa.Class;

public class GetPackageMasterM3u8Info : Singleton<GetPackageMasterM3u8Info>
{
    public string GettPackageMasterM3u8Info(List<UrlInfoModel> urlInfos)
    {
        PackageMasterM3u8Info packageMasterM3U8Infos = new PackageMasterM3u8Info();
        packageMasterM3U8Infos.UrlInfo = new List<M3u8Info>();
        foreach (var item in urlInfos)
        {
            M3u8Info m3U8Info = new M3u8Info();
            // An empty or null Url leaves url unset, but the entry is still added.
            if (!string.IsNullOrEmpty(item.Url))
            {
                m3U8Info.url = item.Url;
            }
            // A non-empty CodeRate is multiplied by 8000, so a CodeRate that converts to 500 gives
            // 4,000,000. Otherwise RateType is used unchanged.
            m3U8Info.bitrate = string.IsNullOrEmpty(item.CodeRate) ? item.RateType : IxvoRa.Method.ConversionUtils.ToInt(item.CodeRate) * 8000;
            LorroLin.MGPLogger.LogInfo($"m3U8Info.bitrate: {m3U8Info.bitrate} item.MediaSize: {item.MediaSize} Duration: {VideoSourceAdapter.currentVideo.Duration}");
            packageMasterM3U8Infos.UrlInfo.Add(m3U8Info);
        }
        var playInfo = JsonUtility.ToJson(packageMasterM3U8Infos);
        LorroLin.MGPLogger.LogInfo($"GettPackageMasterM3u8Info :" + playInfo);
        return playInfo;
    }
}
[System.Serializable]
public class PackageMasterM3u8Info
{
    /// <summary>
    /// JsonUtility ignores Newtonsoft attributes and writes the field names, which match these
    /// names here.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("UrlInfo")]
    public List<M3u8Info> UrlInfo;

    [Newtonsoft.Json.JsonProperty("Playlist_Mixed")]
    public string Playlist_Mixed = "true";

    public string StreamType = "HLS";
}
[System.Serializable]
public class M3u8Info
{
    public string url;
    public int bitrate;
    public string mediaType = "AV";
}
