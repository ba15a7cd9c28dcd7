/*
 * Reuses instances per prefab. CreateObject pops a live instance from that prefab's free stack or
 * instantiates a new one, and records it against its prefab in usedObjects. ReleaseObject
 * deactivates a recorded object and pushes it back onto the stack. An object that is not in
 * usedObjects is destroyed instead of pooled. Both dictionaries are static, so pooled objects stay
 * recorded across every caller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按预制体缓存的对象池: 回收的对象只隐藏, 下次取同一预制体时重新启用
/// </summary>
public static class GameObjectPool
{
    private static readonly Dictionary<GameObject, Stack<GameObject>> freeObjects = new Dictionary<GameObject, Stack<GameObject>>();
    private static readonly Dictionary<GameObject, GameObject> usedObjects = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// 取出(或新建)一个 prefab 的对象, 放在给定位置并启用
    /// </summary>
    public static GameObject CreateObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go = null;
        Stack<GameObject> stack;
        if (freeObjects.TryGetValue(prefab, out stack))
        {
            // 已被销毁的对象直接丢弃
            while (stack.Count > 0 && go == null)
            {
                go = stack.Pop();
            }
        }
        if (go == null)
        {
            // A fresh instance is placed by Instantiate and keeps the prefab's active state.
            go = Object.Instantiate(prefab, position, rotation);
        }
        else
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
        }
        usedObjects[go] = prefab;
        return go;
    }

    /// <summary>
    /// 回收对象; 不是从池中取出的对象直接销毁
    /// </summary>
    public static void ReleaseObject(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        GameObject prefab;
        if (!usedObjects.TryGetValue(go, out prefab))
        {
            Object.Destroy(go);
            return;
        }
        // Removing the record first means a second release of the same object destroys it instead
        // of pushing it twice.
        usedObjects.Remove(go);
        go.SetActive(false);
        Stack<GameObject> stack;
        if (!freeObjects.TryGetValue(prefab, out stack))
        {
            stack = new Stack<GameObject>();
            freeObjects.Add(prefab, stack);
        }
        stack.Push(go);
    }

    /// <summary>
    /// 回收所有在用的对象
    /// </summary>
    public static void ReleaseAllObject()
    {
        // Iterates over a copy because ReleaseObject removes entries from usedObjects during the
        // loop.
        foreach (GameObject go in new List<GameObject>(usedObjects.Keys))
        {
            // Destroyed objects are only dropped from the record, never pooled.
            if (go == null)
            {
                usedObjects.Remove(go);
                continue;
            }
            ReleaseObject(go);
        }
    }
}
