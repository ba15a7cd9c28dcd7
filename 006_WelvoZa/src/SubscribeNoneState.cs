/*
 * Resets the window by blanking the name, start time and day, hour, minute and second texts and
 * hiding the subscribe, pay-subscribe and done objects. Exit does nothing, so whichever state
 * comes next must show what it needs.
 */
using LorroLin;

using UnityEngine;

/// <summary>
/// 空状态
/// </summary>
public class SubscribeNoneState : IState<SubscribeWindow>
{
    public SubscribeWindow StateReference { get; set; }
    public void OnStateBreathe() { }

    /// <summary>
    /// 状态进入
    /// </summary>
    public void OnStateEnter()
    {
        StateReference.NameText.text = string.Empty;
        StateReference.StartTimeText.text = string.Empty;
        StateReference.DatText.text = string.Empty;
        StateReference.HourText.text = string.Empty;
        StateReference.MinuteText.text = string.Empty;
        StateReference.SecondText.text = string.Empty;

        StateReference.SubscribeButton.gameObject.SetActive(false);
        StateReference.PaySubscribeButton.gameObject.SetActive(false);
        StateReference.SubscribeDone.gameObject.SetActive(false);
    }

    /// <summary>
    /// 状态退出
    /// </summary>
    public void OnStateExit() { }

   
}
