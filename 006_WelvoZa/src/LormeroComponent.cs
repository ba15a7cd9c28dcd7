using UnityEngine;

/// <summary>
/// Subclasses put per-frame work in OnComponentBreathe, which the base Update calls every frame.
/// </summary>
public abstract class LormeroComponent : MonoBehaviour
{
    /// <summary>
    /// 初始化组件，只会调用一次
    /// </summary>
    public abstract void InitComponent();

    /// <summary>
    /// 显示功能组件
    /// </summary>
    public abstract void Show();

    /// <summary>
    /// 隐藏组件功能
    /// </summary>
    public abstract void Hide();

    /// <summary>
    /// 释放组件逻辑
    /// </summary>
    public abstract void ReleaseComponent();
    
    /// <summary>
    /// A subclass that declares its own Update takes this one's place, and OnComponentBreathe is
    /// then not called.
    /// </summary>
    private void Update()
    {
        OnComponentBreathe();
    }

    /// <summary>
    /// 心跳，组件跟随monoBehaviour的update调用
    /// </summary>
    public abstract void OnComponentBreathe();
}
