using System;
using UnityEngine;

/// <summary>
/// 页面切换动画: Start 在物体上播放，更新与完成时把 Start 传入的 state 交给监听
/// </summary>
public interface IAnimation
{
    IAnimation SetUpdateListener(Action<object> update);

    IAnimation SetCompleteListener(Action<object> onComplete);

    void Start(GameObject pane, object state = null);

    void Stop();
}
