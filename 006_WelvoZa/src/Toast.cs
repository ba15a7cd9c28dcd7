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
    public void SetText(string text,float time)
    {
        canvasGroup = GetComponent<CanvasGroup>();
        bgRectTransform = transform.Find("ToastBG").GetComponent<RectTransform>();
        toastText = transform.Find("ToastText").GetComponent<Text>();
        toastTextRectTransform = toastText.GetComponent<RectTransform>();
        canvasGroup.alpha = 0;
        toastText.text = text;
        //更新UI
        LayoutRebuilder.ForceRebuildLayoutImmediate(toastTextRectTransform);
        //这里需要重设一次宽度
        bgRectTransform.sizeDelta = new Vector2(toastTextRectTransform.sizeDelta.x + 100, bgRectTransform.sizeDelta.y);
        // The fade-in tween is replaced right away, so tween only ever holds the fade-out. Destroy
        // stops only that one.
        tween = canvasGroup.DOFade(1, 0.5f);
        // The fade-out waits `time` seconds from the start, so the 0.5 s fade-in overlaps the
        // first part of that delay.
        tween = canvasGroup.DOFade(0, 0.5f).SetDelay(time).OnComplete(Destroy);
    }

    /// <summary>
    /// OnToastDestroy runs before the object is destroyed, so listeners can still read it.
    /// </summary>
    public void Destroy()
    {
        tween.Pause();
        tween.Kill();
        if(OnToastDestroy != null)
        {
            OnToastDestroy();
        }
        Destroy(gameObject);
    }
}
