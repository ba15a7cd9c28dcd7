/*
 * Runs a single hint bar. Every Show method goes through ShowHint, which replaces the current
 * hint, cancels its pending auto-hide and rebinds the one button listener. For timed hints it also
 * starts HideAfter, which ends in HideCurrentHint. Hold hints (time 0) stay until HideCurrentHint
 * runs or another hint replaces them. OnShowHoldHints can mask them without forgetting them, and
 * ShowHint respects that mask. INSTANCE finds or creates the component lazily, and Awake and
 * OnDestroy keep the static pointer in step with the live component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 播放页提示: 同一时间只显示一条提示。普通提示到时自动消失；付费、会员、试看提示带按钮，
/// 一直留到被隐藏或被新提示替换(保留提示)。提示层随控制菜单显隐、升降。
/// </summary>
public class HintManager : MonoBehaviour
{
    private static HintManager instance;

    public static HintManager INSTANCE
    {
        get
        {
            if (instance == null)
            {
                // FindObjectOfType looks for a live instance in the scene. If there is none, a
                // bare component is created with no UI fields assigned, which is why every method
                // null-checks its references.
                instance = FindObjectOfType<HintManager>();
                if (instance == null)
                {
                    instance = new GameObject("HintManager").AddComponent<HintManager>();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// 提示层
    /// </summary>
    public GameObject hintGroup;
    /// <summary>
    /// 提示条
    /// </summary>
    public GameObject hintPanel;
    public Text hintText;
    public Button hintButton;
    public Text hintButtonText;

    /// <summary>
    /// 控制菜单显示时提示条的位置(抬高，避开菜单)与隐藏时的位置
    /// </summary>
    public Vector3 menuShownPosition = new Vector3(0, 120, 0);
    public Vector3 menuHiddenPosition = Vector3.zero;

    /// <summary>
    /// 普通提示默认显示时长(秒)
    /// </summary>
    public float defaultHintTime = 3f;

    /// <summary>
    /// True while the shown hint is a hold hint; only then does OnShowHoldHints hide or reshow the
    /// panel.
    /// </summary>
    private bool isHoldHint;
    /// <summary>
    /// Mask for hold hints. It persists across hints, so a later hold hint also starts hidden while
    /// this is false.
    /// </summary>
    private bool showHoldHints = true;
    private Coroutine hideCoroutine;
    /// <summary>
    /// The listener now on hintButton, remembered so that SetButton can remove exactly that
    /// listener before adding the next.
    /// </summary>
    private UnityAction buttonAction;

    private void Awake()
    {
        // Only the first instance claims the static; a second HintManager stays unregistered.
        if (instance == null)
        {
            instance = this;
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// 显示或隐藏整个提示层
    /// </summary>
    public void SetHintGroupState(bool show)
    {
        if (hintGroup != null)
        {
            hintGroup.SetActive(show);
        }
    }

    /// <summary>
    /// 控制菜单显示时抬高提示条，隐藏时放回原处
    /// </summary>
    public void SetHintPositionControl(bool menuShown)
    {
        if (hintPanel != null)
        {
            hintPanel.transform.localPosition = menuShown ? menuShownPosition : menuHiddenPosition;
        }
    }

    /// <summary>
    /// 是否显示保留提示(付费、会员、试看)
    /// </summary>
    public void OnShowHoldHints(bool show)
    {
        showHoldHints = show;
        // A normal hint is left as it is; only a hold hint that is showing gets hidden or reshown.
        if (isHoldHint && hintPanel != null)
        {
            hintPanel.SetActive(show);
        }
    }

    public void HideCurrentHint()
    {
        StopHideTimer();
        isHoldHint = false;
        // Passing null removes the old listener and hides the button.
        SetButton(null, null);
        if (hintPanel != null)
        {
            hintPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 普通提示，time 秒后消失
    /// </summary>
    public void ShowNormalHint(string hint, float time = 0)
    {
        // A time of zero or less falls back to defaultHintTime, e.g. ShowNormalHint(msg) stays 3
        // seconds unless the inspector changed the default.
        ShowHint(hint, null, null, time > 0 ? time : defaultHintTime, false);
    }

    /// <summary>
    /// 续播等提示，可点击(如“返回开头”)，到时消失
    /// </summary>
    public void ShowContinuationTips(string hint, UnityAction onClick = null)
    {
        ShowHint(hint, null, onClick, defaultHintTime, false);
    }

    /// <summary>
    /// 节目所属产品包的加载提示 (产品包 id -> 提示语，来自 GlobalConstant.Loadingtips)
    /// </summary>
    public void ShowConfigTips(string prdPackageId)
    {
        string tips;
        if (string.IsNullOrEmpty(prdPackageId) || GlobalConstant.Loadingtips == null || !GlobalConstant.Loadingtips.TryGetValue(prdPackageId, out tips))
        {
            // A missing id, a missing table or no entry shows nothing and leaves the current hint
            // in place.
            return;
        }

        ShowNormalHint(tips);
    }

    public void ShowPayHint(string hint, UnityAction payAction)
    {
        ShowHint(hint, "购买", payAction, 0, true);
    }

    /// <summary>
    /// 会员提示；time 大于 0 时到时消失，否则保留
    /// </summary>
    public void ShowVipHint(UnityAction vipAction, float time = 0)
    {
        // With time 5 the hint is timed and hides after 5 seconds; with time 0 it becomes a hold
        // hint with no timer.
        ShowHint("本片为会员专享，开通会员即可观看", "开通会员", vipAction, time, time <= 0);
    }

    public void ShowVipTryWatchHint(int tryTime, UnityAction vipAction)
    {
        ShowHint(string.Format("可试看{0}分钟，开通会员观看完整版", tryTime), "开通会员", vipAction, 0, true);
    }

    public void ShowTryWatchHint(int tryTime, string priceStr, UnityAction payAction)
    {
        ShowHint(string.Format("可试看{0}分钟，{1}观看完整版", tryTime, priceStr), "购买", payAction, 0, true);
    }

    private void ShowHint(string hint, string buttonStr, UnityAction action, float time, bool hold)
    {
        // Stopping the old timer first keeps it from hiding the new hint early.
        StopHideTimer();
        isHoldHint = hold;
        if (hintText != null)
        {
            hintText.text = hint;
        }

        SetButton(buttonStr, action);
        if (hintPanel != null)
        {
            // A hold hint that arrives while hold hints are masked is stored but not shown.
            hintPanel.SetActive(!hold || showHoldHints);
        }

        // StartCoroutine cannot run while this component is inactive or disabled, so in that case
        // the hint gets no timer and stays until it is hidden or replaced.
        if (time > 0 && isActiveAndEnabled)
        {
            hideCoroutine = StartCoroutine(HideAfter(time));
        }
    }

    private void SetButton(string buttonStr, UnityAction action)
    {
        if (hintButton == null)
        {
            // Without a button the action is only remembered, so a button-less setup still tracks
            // the current action.
            buttonAction = action;
            return;
        }

        if (buttonAction != null)
        {
            hintButton.onClick.RemoveListener(buttonAction);
        }

        buttonAction = action;
        if (buttonAction != null)
        {
            hintButton.onClick.AddListener(buttonAction);
        }

        // The button covers the hint; without button text the hint itself is what is clicked.
        hintButton.gameObject.SetActive(buttonAction != null);
        if (hintButtonText != null)
        {
            // ShowContinuationTips passes null text, so its button shows with an empty label.
            hintButtonText.text = buttonStr ?? string.Empty;
        }
    }

    private IEnumerator HideAfter(float time)
    {
        yield return new WaitForSeconds(time);
        // Cleared before HideCurrentHint so that StopHideTimer does not stop the coroutine that is
        // running it.
        hideCoroutine = null;
        HideCurrentHint();
    }

    private void StopHideTimer()
    {
        if (hideCoroutine != null)
        {
            StopCoroutine(hideCoroutine);
            hideCoroutine = null;
        }
    }
}
