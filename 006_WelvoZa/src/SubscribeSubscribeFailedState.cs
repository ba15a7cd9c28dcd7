/*
 * On entry, shows a failure toast with duration argument 3 and brings back the subscribe button;
 * on exit, hides that button again. OnStateBreathe does nothing.
 */
using LorroLin;
using WelvoZa;
using UnityEngine;
using IxvoRa.Class;
/// <summary>
/// 直播预约失败状态
/// </summary>
public class SubscribeSubscribeFailedState : IState<SubscribeWindow>
{
    public SubscribeWindow StateReference { get; set; }
    public void OnStateBreathe() { }

    /// <summary>
    /// 状态进入
    /// </summary>
    public void OnStateEnter()
    {
        Singleton<WindowManager>.Instance.ShowToast("预约失败", 3);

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
