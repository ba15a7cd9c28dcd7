/*
 * Serves two roles. The first is a lazily created, scene-persistent Instance that keeps at most
 * one toast on screen, destroying the previous one before each show and parenting new ones under a
 * dialog or UI canvas. The second is the per-toast component, whose SetText sizes the background,
 * fades in, waits and fades out before destroying itself.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    CanvasGroup canvasGroup;
    RectTransform bgRectTransform;
    Text toastText;
    RectTransform toastTextRectTransform;
    Text otherText;
    Tween tween;
    public Action OnToastDestroy;
    public Action OnPlayTypeToastDestroy;

    #region 全局 Toast
    private static Toast instance;
    private Toast currentToast;
    private ToastCB currentToastCB;

    /// <summary>
    /// 全局 Toast: 同一时间只显示一条，新的替换旧的
    /// </summary>
    public static Toast Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access and kept across scene loads.
                instance = new GameObject("Toast").AddComponent<Toast>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    /// <summary>
    /// 在对话框画布(没有时在 UI 画布)上显示 Toast，time 秒后淡出
    /// </summary>
    public void ShowToast(string text, float time = 2f)
    {
        Hide();
        currentToast = WindowManager.Instance.ShowToast(text, time, head: GetToastRoot());
    }

    /// <summary>
    /// VR(CardBoard)模式的 Toast
    /// </summary>
    public void ShowToastCB(string text, float time = 2f)
    {
        Hide();
        ToastCB toast = Resources.Load<ToastCB>("Notification/ToastCB");
        currentToastCB = Instantiate(toast, GetToastRoot(), false);
        currentToastCB.SetText(text, time);
    }

    /// <summary>
    /// 立刻关掉正在显示的 Toast
    /// </summary>
    public void Hide()
    {
        // A toast that already faded out and destroyed itself compares equal to null under Unity's
        // overloaded equality, so it is skipped.
        if (currentToast != null)
        {
            currentToast.Destroy();
        }
        if (currentToastCB != null)
        {
            currentToastCB.Destroy();
        }
        currentToast = null;
        currentToastCB = null;
    }

    private static Transform GetToastRoot()
    {
        // Prefers DialogCanvas, falls back to UICanvas, and returns null when neither exists.
        GameObject canvas = GameObject.Find("DialogCanvas") ?? GameObject.Find("UICanvas");
        return canvas != null ? canvas.transform : null;
    }
    #endregion
    public void SetText(string text,float time)
    {
        canvasGroup = GetComponent<CanvasGroup>();
        bgRectTransform = transform.Find("ToastBG").GetComponent<RectTransform>();
        toastText = transform.Find("ToastText").GetComponent<Text>();
        toastTextRectTransform = toastText.GetComponent<RectTransform>();
        // Starts invisible so the fade-in runs from zero.
        canvasGroup.alpha = 0;
        toastText.text = text;
        //更新UI
        LayoutRebuilder.ForceRebuildLayoutImmediate(toastTextRectTransform);
        //这里需要重设一次宽度
        bgRectTransform.sizeDelta = new Vector2(toastTextRectTransform.sizeDelta.x + 100, bgRectTransform.sizeDelta.y);
        // Both fades are created together. With time 2, the fade-in runs from 0 to 0.5 s and the
        // delayed fade-out from 2 to 2.5 s, then Destroy runs. The tween field ends up holding
        // only the fade-out.
        tween = canvasGroup.DOFade(1, 0.5f);
        tween = canvasGroup.DOFade(0, 0.5f).SetDelay(time).OnComplete(Destroy);
    }

    public void Destroy()
    {
        // Pauses and kills the fade-out, so it stops running when Hide closes the toast early.
        tween.Pause();
        tween.Kill();
        if(OnToastDestroy != null)
        {
            OnToastDestroy();
        }
        Destroy(gameObject);
    }
}
