using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 组件查找扩展
/// </summary>
public static class ComponentExtensions
{
    /// <summary>
    /// 子孙物体上的 T 组件(不含自身，含未激活的)，放入 results (先清空)
    /// </summary>
    public static void GetComponentsOnlyInChildren<T>(this Component component, List<T> results)
    {
        results.Clear();
        Transform root = component.transform;
        for (int i = 0; i < root.childCount; i++)
        {
            results.AddRange(root.GetChild(i).GetComponentsInChildren<T>(true));
        }
    }

    /// <summary>
    /// 子孙物体上的 T 组件(不含自身，含未激活的)
    /// </summary>
    public static T[] GetComponentsOnlyInChildren<T>(this Component component)
    {
        List<T> results = new List<T>();
        GetComponentsOnlyInChildren(component, results);
        return results.ToArray();
    }

    /// <summary>
    /// 物体上的 RectTransform (UI 物体的 transform 本身即是)
    /// </summary>
    public static RectTransform GetRecttransform(this Component component)
    {
        RectTransform rect = component.transform as RectTransform;
        return rect != null ? rect : component.GetComponent<RectTransform>();
    }
}
