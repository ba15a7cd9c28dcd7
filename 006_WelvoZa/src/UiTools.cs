/*
 * Static helpers for UI code: finding a descendant by name, placing instantiated objects under a
 * parent, clearing and destroying children, converting timestamps counted from 1970, formatting
 * and parsing byte sizes, measuring text width, and reading a file as lines. CleanChild relies on
 * UIDestroy detaching each child at once. The string form of getPrintSize reads the unit suffixes
 * that the long form writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiTools
{
    /// <summary>
    ///     递归查找所有子物体
    /// </summary>
    /// <param name="root"> 游戏对象节点 </param>
    public static Transform getTransformRecursively(Transform root, string name)
    {
        // An empty name returns null before any match is tried, even if some object has an empty
        // name.
        if (name.Length == 0)
        {
            return null;
        }

        // The search is depth-first: the root itself is checked first, then children in index
        // order, so the first match in that order wins when names repeat.
        if (root.name == name)
        {
            return root;
        }

        int nCount = root.childCount;
        for (int i = 0; i < nCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child != null)
            {
                Transform trans = getTransformRecursively(child, name);
                if (trans != null)
                {
                    return trans;
                }
            }
        }

        return null;
    }


    /// <summary>
    ///     递归查找父类下的组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="root"></param>
    /// <param name="componentName"></param>
    /// <returns></returns>
    public static T GetComponentFromChildren<T>(Transform root, string componentName)
        where T : Component
    {
        // componentName is the object's name, not a type; null comes back when no object has that
        // name or the object lacks a T.
        Transform trans = getTransformRecursively(root, componentName);
        if (!trans)
        {
            return null;
        }

        return trans.GetComponent<T>();
    }

    /// <summary>
    ///     Set the parent of GameObject and resets the local position/rotation/scale.
    /// </summary>
    public static void InitGameObject(GameObject parent, GameObject go)
    {

        if (go)
        {
            // Instantiate appends "(Clone)" to copies; stripping it keeps names matchable by
            // getTransformRecursively.
            go.name = go.name.Replace("(Clone)", string.Empty);
            Transform transform = go.transform;
            if (parent)
            {
                // Passing false keeps the object's local values instead of preserving its world
                // pose, and the layer is copied from the parent.
                go.transform.SetParent(parent.transform, false);
                go.layer = parent.layer;
            }

            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;

        }
    }

    /// <summary>
    /// 清楚子物体
    /// </summary>
    /// <param name="myTrans"></param>
    public static void CleanChild(Transform myTrans)
    {
        int count = myTrans.childCount;
        for (int i = 0; i < count; i++)
        {
            // Always index 0: UIDestroy detaches each child right away in play mode and destroys
            // it at once in edit mode, so the next child moves to index 0. With 3 children, the
            // loop runs 3 times.
            Transform ft = myTrans.GetChild(0);
            if (ft)
            {
                ft.gameObject.SetActive(false);
                UIDestroy(ft.gameObject);
            }
        }
    }

    /// <summary>
    ///     Destroys the GameObject, remove from parent.
    /// </summary>
    /// <param name="obj">Object.</param>
    public static void UIDestroy(UnityEngine.Object obj)
    {
        
        if (obj != null)
        {
            // A Transform is swapped for its GameObject so the whole object is destroyed, not one
            // component.
            if (obj is Transform)
            {
                obj = (obj as Transform).gameObject;
            }

            if (Application.isPlaying)
            {
                if (obj is GameObject)
                {
                    GameObject go = obj as GameObject;
                    if (go.GetComponent<RectTransform>())
                    {
                        // Destroy only takes effect at the end of the frame, so detaching first
                        // removes the object from its parent's child list now.
                        go.transform.SetParent(null);
                    }
                    else
                    {
                        go.transform.parent = null;
                    }
                }

                GameObject.Destroy(obj);
            }
            else
            {
                // Outside play mode Destroy cannot be used, so the object is removed immediately.
                GameObject.DestroyImmediate(obj);
            }
        }
    }


    /// <summary>
    /// 时间戳转字符串
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string StampToDateTime(string timeStamp)
    {
        // The epoch is shifted into the local time zone, so the result is local time.
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        // Appending four zeros multiplies by 10,000, the number of 100-nanosecond ticks in a
        // millisecond, so the input is read as milliseconds: "1000" becomes 10,000,000 ticks,
        // which is one second.
        long lTime = long.Parse(timeStamp + "0000");
        TimeSpan toNow = new TimeSpan(lTime);
        string str = dateTimeStart.Add(toNow).ToString("yyyy年MM月dd日");
        Debug.Log("当前转换年月日： " + str);
        return str;
    }


    /// <summary>
    /// 时间戳转时间
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public static DateTime ConverIntDataTime(long d)
    {
        DateTime time = DateTime.MinValue;
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        // d counts seconds from the local-time epoch; 86400 adds exactly one day.
        time = startTime.AddSeconds(d);
         return time;
    }

    public static string getPrintSize(long size)
    {
        // Values below 1 KB and in the KB range are truncated to whole numbers, e.g. 1536 gives
        // "1KB".
        if (size < 1024)
        {
            return string.Format("{0}B", size);
        }
        else
        {
            // From here size is in KB, so the next two tests compare it against 1 MB and 1 GB
            // expressed in KB.
            size /= 1024;
        }

        if (size < 1024)
        {
            return string.Format("{0}KB", size);
        }

        if (size < 1024 * 1024)
        {
            //MB保留两位
            size = size * 100 / 1024;
            // Example: 5,000,000 bytes is 4882 KB, then 4882*100/1024 = 476, printed as 4.76MB.
            // Integer division truncates rather than rounds.
            return string.Format("{0}.{1:00}MB", size / 100, size % 100);
        }
        else
        {
            //GB保留两位
            size = size / 1024 * 100 / 1024;
            return string.Format("{0}.{1:00}GB", size / 100, size % 100);
        }
    }

    static string[] sp1;



    public static long getPrintSize(string size)
    {
        Debug.Log("需要转LONG :" + size);
        // Units are tried from GB down to B because "B" would also split "1.5GB". A matched unit
        // leaves more than one piece, and the number before it is scaled: "1.5GB" gives 1.5 ×
        // 1073741824 = 1610612736. Text with no B in any case returns 0.
        sp1 = Regex.Split(size, "GB", RegexOptions.IgnoreCase);

        if (sp1.Length > 1)
        {
            return (long) (float.Parse(sp1[0]) * 1073741824);
        }

        sp1 = Regex.Split(size, "MB", RegexOptions.IgnoreCase);

        if (sp1.Length > 1)
        {
            return (long) (float.Parse(sp1[0]) * 1048576);
        }

        sp1 = Regex.Split(size, "KB", RegexOptions.IgnoreCase);

        if (sp1.Length > 1)
        {
            return (long) (float.Parse(sp1[0]) * 1024);
        }

        sp1 = Regex.Split(size, "B", RegexOptions.IgnoreCase);

        if (sp1.Length > 1)
        {
            return (long) (float.Parse(sp1[0]) * 1);
        }

        return 0;
    }

    /// <summary>
    /// 计算单行字符串的长度
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int GetFontlen(string str)
    {
        int strlen = 0;
        //如果不使用游戏自定义字体则可以use builtin font = Arial
        Font font = Font.CreateDynamicFontFromOSFont("Arial", 25);

       
        //使用动态字体 必须设置这个改变才会生效
        font.RequestCharactersInTexture(str);
        // Only each character's horizontal advance is summed, so an empty string gives 0. A new
        // font is created on every call.
        for (int i = 0; i < str.Length; i++)
        {
            CharacterInfo info;
            font.GetCharacterInfo(str[i], out info);
            strlen = strlen + info.advance;
        }
        return strlen;
    }
    
    /// <summary>
    /// 通过路径与文件名返回文本内容
    /// </summary>
    /// <param name="path"></param>
    public static System.Collections.Generic.List<string> LoadFile(string path, string name)
    {
        StreamReader sr = null;
        try
        {
            
           // Any failure to open the file, such as a missing file or directory, is logged and
           // turned into a null return, so callers must check for null. An empty file gives an
           // empty list instead.
           sr = File.OpenText(path + "/" + name);
           
        }
        catch (Exception e)
        {
            Debug.Log("路径与名称未找到文件则直接返回空 "+e.Message);
            return null;
        }
        System.Collections.Generic.List<string> outline = new System.Collections.Generic.List<string>();
        string line = "";
        while ((line = sr.ReadLine()) != null)
        {
            outline.Add(line);
        }

        sr.Close();
        sr.Dispose();
        return outline;
    }
}
