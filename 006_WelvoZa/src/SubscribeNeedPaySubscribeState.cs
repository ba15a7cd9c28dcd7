/*
 * Shows the pay-subscribe button while the window is in this state and hides it again on exit;
 * OnStateBreathe does nothing.
 */
using LorroLin;
using WelvoZa;
using UnityEngine;

/// <summary>
/// 需要付费预约状态
/// </summary>
public class SubscribeNeedPaySubscribeState : IState<SubscribeWindow>
{
    public SubscribeWindow StateReference { get; set; }
    public void OnStateBreathe() { }

    /// <summary>
    /// 状态进入
    /// </summary>
    public void OnStateEnter()
    {
        StateReference.PaySubscribeButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// 状态退出
    /// </summary>
    public void OnStateExit()
    {
        StateReference.PaySubscribeButton.gameObject.SetActive(false);
    }

    
}
