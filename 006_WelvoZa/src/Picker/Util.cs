/*
 * Static helpers for Unity objects. The vector extensions return a copy with one component
 * replaced. The instantiate and destroy wrappers choose the right call for play mode or edit mode.
 * CopyField copies an Image's sprite, fill, material, colour and raycast settings onto another
 * Image.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Picker
{
  public static class Util
  {
    public static Vector2 Assign(this Vector2 vec, float value, int axis)
    {
      // Vector2 is a struct, so vec is already a copy: (1, 2).Assign(5, 1) returns (1, 5) and
      // leaves the caller's vector unchanged; axis must be 0 or 1 (0 to 2 for Vector3).
      vec[axis] = value;
      return vec;
    }
    public static Vector3 Assign(this Vector3 vec, float value, int axis)
    {
      vec[axis] = value;
      return vec;
    }
    public static GameObject Instantiate(GameObject prefab, Transform parent)
    {
      return Object.Instantiate(prefab, parent);
    }
    public static void DestroyObject(Object obj)
    {
      // Destroy is deferred and meant for play mode, so edit-mode callers use DestroyImmediate
      // instead.
      if (Application.isPlaying) Object.Destroy(obj); else Object.DestroyImmediate(obj);
    }
	 public static void CopyField(Image src, Image dst)
    {
      // A null source or target makes the whole copy a silent no-op.
      if (src == null || dst == null) return;
      dst.sprite = src.sprite;
      dst.overrideSprite = src.overrideSprite;
      dst.type = src.type;
      dst.preserveAspect = src.preserveAspect;
      dst.fillCenter = src.fillCenter;
      dst.fillMethod = src.fillMethod;
      dst.fillAmount =src.fillAmount;
      dst.fillClockwise = src.fillClockwise;
      dst.fillOrigin = src.fillOrigin;
      dst.alphaHitTestMinimumThreshold = src.alphaHitTestMinimumThreshold;
      dst.material = src.material;
      dst.onCullStateChanged = src.onCullStateChanged;
      dst.maskable = src.maskable;
      dst.color = src.color;
      dst.raycastTarget = src.raycastTarget;
    }
  }
}
