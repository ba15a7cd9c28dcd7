/*
 * Supplies corner badge images and the server's badge library. Local textures and sprites load
 * from Resources by enum name on first use and stay cached in static dictionaries; a cached object
 * is loaded again if it has been destroyed. ReadyGetSubscriptsData merges concurrent requests:
 * callbacks pile up on one delegate, a single request runs, and FinishRequest hands every waiter
 * the same result. A successful parse replaces both subscriptsDic and
 * SubscriptsList.subscriptsList with the same new dictionary.
 */
using System;
using System.Collections.Generic;
using IxvoRa.Class;
using LorroLin;
using Newtonsoft.Json;
using UnityEngine;
using WelvoZa;

/// <summary>
/// 角标: 本地角标图 (TipsType / LeftDownLabType) 与服务端角标库 (subscriptsDic，tip code -> 角标)
/// </summary>
public class TipsTexture : SingletonSuperMono<TipsTexture>
{
    /// <summary>
    /// 本地角标，值名即节目的 tip code
    /// </summary>
    public enum TipsType
    {
        VIP,
        FREE_LIMIT,
        USE_TICKET,
        PREVUE,
    }

    /// <summary>
    /// 左下角的节目类型标签
    /// </summary>
    public enum LeftDownLabType
    {
        MOVE,
        TV_SERIES,
        VARIETY,
    }

    private const string TipsPath = "Textures/Tips/";
    private const string LeftDownLabPath = "Textures/LeftDownLab/";

    /// <summary>
    /// 服务端角标库，tip code 为键；加载前为空
    /// </summary>
    public static Dictionary<string, Subscript> subscriptsDic = new Dictionary<string, Subscript>();

    private static readonly Dictionary<TipsType, Texture> tipsTextures = new Dictionary<TipsType, Texture>();
    private static readonly Dictionary<LeftDownLabType, Sprite> leftDownLabSprites = new Dictionary<LeftDownLabType, Sprite>();

    private bool isRequesting;
    private Action<bool> onSubscriptsReady;

    public static Texture GetTexture(TipsType tipsType)
    {
        Texture texture;
        // The null check also catches a cached Unity object that was destroyed, because Unity's ==
        // reports it as null. A missing resource is cached as null and retried on the next call.
        if (!tipsTextures.TryGetValue(tipsType, out texture) || texture == null)
        {
            // Example: TipsType.VIP loads Textures/Tips/VIP.
            texture = Resources.Load<Texture>(TipsPath + tipsType);
            tipsTextures[tipsType] = texture;
        }

        return texture;
    }

    public static Sprite GetSprite(LeftDownLabType labType)
    {
        Sprite sprite;
        if (!leftDownLabSprites.TryGetValue(labType, out sprite) || sprite == null)
        {
            sprite = Resources.Load<Sprite>(LeftDownLabPath + labType);
            leftDownLabSprites[labType] = sprite;
        }

        return sprite;
    }

    /// <summary>
    /// 请求角标库，完成后回调是否取到 (callback 可为 null)；请求中再次调用只等同一个结果
    /// </summary>
    public void ReadyGetSubscriptsData(Action<bool> callback)
    {
        // The callback is added before the isRequesting check, so a caller arriving mid-request is
        // still answered.
        onSubscriptsReady += callback;
        if (isRequesting)
        {
            return;
        }

        isRequesting = true;
        MobileRequest.GetSubscriptsData(model =>
        {
            bool got = ParseSubscripts(model);
            FinishRequest(got);
        }, error =>
        {
            MGPLogger.LogError("Get subscripts data failed: " + error?.Message);
            FinishRequest(false);
        });
    }

    private static bool ParseSubscripts(GetSubscriptsDataModel model)
    {
        if (model == null || string.IsNullOrEmpty(model.paramValue))
        {
            return false;
        }

        List<Subscript> subscripts;
        try
        {
            subscripts = JsonConvert.DeserializeObject<List<Subscript>>(model.paramValue);
        }
        catch (JsonException e)
        {
            MGPLogger.LogError("Subscripts data can not be parsed: " + e.Message);
            return false;
        }

        if (subscripts == null)
        {
            return false;
        }

        Dictionary<string, Subscript> dic = new Dictionary<string, Subscript>();
        foreach (Subscript subscript in subscripts)
        {
            if (subscript != null && !string.IsNullOrEmpty(subscript.code))
            {
                // A later entry with the same code overwrites the earlier one; entries without a
                // code are skipped.
                dic[subscript.code] = subscript;
            }
        }

        // Failed parses return before this point, so the old library stays in place.
        subscriptsDic = dic;
        SubscriptsList.subscriptsList = dic;
        // A parse that yields an empty library still replaces the old one but reports false.
        return dic.Count > 0;
    }

    private void FinishRequest(bool got)
    {
        isRequesting = false;
        // The delegate is cleared before it is invoked, so a callback that asks again starts a
        // fresh request instead of being dropped.
        Action<bool> callbacks = onSubscriptsReady;
        onSubscriptsReady = null;
        callbacks?.Invoke(got);
    }
}
