/*
 * Shows the subscribe button while the window is in this state and hides it again on exit;
 * OnStateBreathe does nothing.
 */
using LorroLin;
using WelvoZa;
using UnityEngine;

/// <summary>
/// 需要预约状态
/// </summary>
public class SubscribeNeedSubscribeState : IState<SubscribeWindow>
{
    public SubscribeWindow StateReference { get; set; }
    public void OnStateBreathe() { }

    /// <summary>
    /// 状态进入
    /// </summary>
    public void OnStateEnter()
    {
        StateReference.SubscribeButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// 状态退出
    /// </summary>
    public void OnStateExit()
    {
        StateReference.SubscribeButton.gameObject.SetActive(false);
    }

    
}
