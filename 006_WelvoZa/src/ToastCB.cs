/*
 * Shows text as a toast that fades in, waits, fades out with DOTween, and then destroys itself or
 * its parent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToastCB : MonoBehaviour
{
    protected CanvasGroup canvasGroup;
    protected RectTransform bgRectTransform;
    protected Text toastText;
    protected RectTransform toastTextRectTransform;
    protected Tween tween;

    public void SetText(string text, float time)
    {
        canvasGroup = GetComponent<CanvasGroup>();
        bgRectTransform = transform.Find("ToastBG").GetComponent<RectTransform>();
        toastText = transform.Find("ToastText").GetComponent<Text>();
        toastTextRectTransform = toastText.GetComponent<RectTransform>();
        canvasGroup.alpha = 0;
        toastText.text = text;
        // Rebuilding now makes the text width current; for example, a width of 200 gives a
        // background width of 280, with its height unchanged.
        LayoutRebuilder.ForceRebuildLayoutImmediate(toastTextRectTransform);
        bgRectTransform.sizeDelta = new Vector2(
            toastTextRectTransform.sizeDelta.x + 80,
            bgRectTransform.sizeDelta.y);
        tween = canvasGroup.DOFade(1.0f, 0.5f);
        // Both tweens start now: with time 2 the toast fades in by 0.5 s and fades out from 2 to
        // 2.5 s, and tween keeps only the fade-out.
        tween = canvasGroup.DOFade(0, 0.5f).SetDelay(time).OnComplete(Destroy);
    }

    public void Destroy()
    {
        tween.Pause();
        tween.Kill();
        if (transform.parent != null)
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
