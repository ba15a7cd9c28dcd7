/*
 * Static helpers that instantiate UI prefabs and attach them under a parent. The path overloads
 * load the prefab from Resources, and the ComponentModel overload resolves the path through
 * CompConfig. All of them end in the GameObject overload, which clones the prefab, takes component
 * T and resets its RectTransform to identity rotation, unit scale and the given local position.
 */
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;
using LorroLin;
using System;
using IxvoRa.Class;

/// <summary>
/// 页面组件实例化
/// </summary>
public class ViewFactory
{
    private ViewFactory() { }

    public static T Create<T>(string prefabPath, Transform parent)
    {
        return Create<T>(prefabPath, parent, Vector3.zero);
    }

    public static T Create<T>(string prefabPath, Transform parent, Vector3 position)
    {
        long curTime = DateTime.Now.Millisecond;
        UnityEngine.Object o = Resources.Load(prefabPath);
        MGPLogger.LogInfo("ViewFactory Create load prefb " + prefabPath + " cost: " + (DateTime.Now.Millisecond - curTime));
        return Create<T>(o as GameObject, parent, position);
    }

    public static T Create<T>(GameObject prefab, Transform parent, Vector3 position)
    {
        long curTime = DateTime.Now.Millisecond;
        GameObject go = GameObject.Instantiate(prefab);
        MGPLogger.LogInfo("ViewFactory Create clone cost: " + (DateTime.Now.Millisecond - curTime));
        T ret = go.GetComponent<T>();

        // T must be a MonoBehaviour on the clone's root that also has a RectTransform, because the
        // cast and GetComponent rely on both.
        RectTransform rect_ret = (ret as MonoBehaviour).GetComponent<RectTransform>();
        rect_ret.SetParent(parent);
        rect_ret.localRotation = Quaternion.identity;
        rect_ret.localScale = Vector3.one;
        rect_ret.localPosition = position;
        return ret;
    }

    public static T Create<T>(ComponentModel comp, Transform parent)
    {
        var config = Singleton<CompConfig>.Instance.GetCompConfig(comp.compType, comp.compStyle);
        if (config != null)
        {
            return Create<T>(GlobalDefine.CompPath + config.compPrefeb, parent);
        }

        // A type and style without a config yields default(T), which is null for reference types.
        return default(T);
    }

}
