/*
 * Shows the subscribe-done object while the window is in this state and hides it again on exit;
 * OnStateBreathe does nothing.
 */
using LorroLin;
using WelvoZa;
using UnityEngine;

/// <summary>
/// 直播预约成功状态
/// </summary>
public class SubscribeSubscribeSucceedState : IState<SubscribeWindow>
{
    public SubscribeWindow StateReference { get; set; }
    public void OnStateBreathe() { }

    /// <summary>
    /// 状态进入
    /// </summary>
    public void OnStateEnter()
    {
        StateReference.SubscribeDone.gameObject.SetActive(true);
    }

    /// <summary>
    /// 状态退出
    /// </summary>
    public void OnStateExit()
    {
        StateReference.SubscribeDone.gameObject.SetActive(false);
    }
    
}
