/*
 * Drives the mascot with one animator bool: opening sets jumpOut true and opens the talk dialog,
 * and closing sets it false and closes the dialog. isOpened is the only record of the mascot's
 * side, and each click from RaldavioEvent flips it. Each direction invokes its start action before
 * the animator flag changes. SetRaldavioPosDefault restores the transform saved in Awake and marks
 * the mascot closed, without touching the animator.
 */
using System;
using UnityEngine;

/// <summary>
/// 溪酱(吉祥物)动画参数名
/// </summary>
public enum raldavioParam
{
    guideRotate,
    jumpOut,
}

/// <summary>
/// 溪酱跳出的场合
/// </summary>
public enum raldavioplaymode
{
    guide,
    playover,
}

/// <summary>
/// 溪酱(吉祥物)管理: 点击时跳出并说话或跳回、待机状态、显示隐藏模型；跳出与跳回开始时通知监听者
/// </summary>
public class RaldaVioManager : MonoBehaviour
{
    /// <summary>
    /// 待机动画状态名
    /// </summary>
    private const string DaijiStateName = "huishoudaiji";

    public Animator animator;
    public raldavioEvent RaldavioEvent;
    public RaldaVioTalkDialogTalkAnimation talkDialogAnimation;

    /// <summary>
    /// 溪酱是否可点击
    /// </summary>
    public bool raldavioCanClick = true;

    public Action raldavioJumpoutStartAction;
    public Action raldavioBackStartAction;

    /// <summary>
    /// Set by the last OnOpenRaldavio and reused when a click opens the mascot again.
    /// </summary>
    public raldavioplaymode currentPlayMode;

    private bool isOpened;
    private Vector3 defaultLocalPosition;
    private Quaternion defaultLocalRotation;

    private void Awake()
    {
        // The transform is saved in Awake as the pose that SetRaldavioPosDefault restores.
        defaultLocalPosition = transform.localPosition;
        defaultLocalRotation = transform.localRotation;
        if (RaldavioEvent != null)
        {
            RaldavioEvent.RaldavioClick += OnRaldavioClick;
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes so the event no longer holds the handler of a destroyed component.
        if (RaldavioEvent != null)
        {
            RaldavioEvent.RaldavioClick -= OnRaldavioClick;
        }
    }

    /// <summary>
    /// 点击溪酱: 收起时跳出并问想做什么(监听者随即打开菜单), 跳出时跳回
    /// </summary>
    private void OnRaldavioClick()
    {
        if (isOpened)
        {
            OnCloseRaldavio();
        }
        else
        {
            OnOpenRaldavio(currentPlayMode, "想要做什么呢？");
        }
    }

    public void SetAnimatorBool(string paramName, float value)
    {
        if (animator != null)
        {
            // Any value above 0 sets the bool true, and 0 or below sets it false; for example, 1
            // opens jumpOut and 0 closes it.
            animator.SetBool(paramName, value > 0);
        }
    }

    /// <summary>
    /// 跳出并说 content
    /// </summary>
    public void OnOpenRaldavio(raldavioplaymode playMode, string content)
    {
        currentPlayMode = playMode;
        // isOpened is set before the start action runs, so a listener that checks IsRaldavioOpened
        // already sees the mascot open.
        isOpened = true;
        raldavioJumpoutStartAction?.Invoke();
        // raldavioParam values are used through ToString, so each enum name must match an animator
        // parameter name.
        SetAnimatorBool(raldavioParam.jumpOut.ToString(), 1);
        if (talkDialogAnimation != null)
        {
            talkDialogAnimation.OpenRaldaVioTalkDialog(content);
        }
    }

    /// <summary>
    /// 收起对话并跳回
    /// </summary>
    public void OnCloseRaldavio()
    {
        isOpened = false;
        raldavioBackStartAction?.Invoke();
        SetAnimatorBool(raldavioParam.jumpOut.ToString(), 0);
        if (talkDialogAnimation != null)
        {
            talkDialogAnimation.CloseRaldaVioTalkDialog();
        }
    }

    public bool IsRaldavioOpened()
    {
        return isOpened;
    }

    /// <summary>
    /// 是否在待机动画中
    /// </summary>
    public bool IsRaldavioDaijiState()
    {
        // Checks the current state of animator layer 0 only.
        return animator != null && animator.GetCurrentAnimatorStateInfo(0).IsName(DaijiStateName);
    }

    /// <summary>
    /// 回到初始位置
    /// </summary>
    public void SetRaldavioPosDefault()
    {
        // Marks the mascot closed without touching the animator or the dialog, so jumpOut keeps
        // its last value.
        isOpened = false;
        transform.localPosition = defaultLocalPosition;
        transform.localRotation = defaultLocalRotation;
    }

    /// <summary>
    /// 显示或隐藏溪酱模型
    /// </summary>
    public void ShowModel(bool show)
    {
        if (animator != null)
        {
            // Toggles the animator's GameObject rather than this component's, and does nothing
            // without an animator.
            animator.gameObject.SetActive(show);
        }
    }
}
