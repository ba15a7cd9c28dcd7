/*
 * Lazily loads a JSON text asset from Resources on the first GetInstance call and serves localized
 * strings by code from its "body" object.
 */
using LitJson;
using LorroLin;
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
public class LocalizationTextManager
{
    private static LocalizationTextManager instance = null;
    private const string TxtFile = "Localization/ChineseSimplified";
    public JObject data;
    public static LocalizationTextManager GetInstance() {
        if (instance == null)
        {
            instance = new LocalizationTextManager();
            instance.Init();//实例化时初始化一次
        }
        return instance;
    }
    public string Get(string code) {
        string value = "";
        try
        {
            // A code missing from body makes the indexer return null and ToString throw; the catch
            // logs the code and "" is returned.
            value = data["body"][code].ToString();
        }
        catch (Exception)
        {
            LorroLin.MGPLogger.LogError("Local not Exited:" + code);
        }
        return value;
    }
    private bool Init()
    {
        return LoadLocalizationTextData();
    }

    private bool LoadLocalizationTextData() {
        TextAsset txt = Resources.Load(TxtFile) as TextAsset;
        // The result is cast to JObject, so the asset must hold a JSON object at its root.
        data = (JObject)JsonConvert.DeserializeObject(txt.text);
        return true;
    }
}
