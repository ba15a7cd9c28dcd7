using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框: 一个确认按钮，按钮的响应由使用方添加与移除
/// </summary>
public class BoxHint : MonoBehaviour
{
    public Button button;
}
