using UnityEngine;

/// <summary>
/// 多行滚动文字 (预约详情弹框的节目简介)。The dialog only keeps a reference to it.
/// </summary>
public class MultiScrollText : MonoBehaviour
{
}
