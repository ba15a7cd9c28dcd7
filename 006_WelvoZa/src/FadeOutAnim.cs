/*
 * Fades a GameObject out over 0.8 seconds through its CanvasGroup, adding one if missing, and
 * restores alpha to 1 once the tween completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeOutAnim : AbsAnimation
{
    protected override Tween CreateTween(GameObject gameObj)
    {
        CanvasGroup cg = gameObj.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = gameObj.AddComponent<CanvasGroup>();
        }

        Tween tween = cg.DOFade(0, 0.8f);

        tween.onComplete = delegate
        {
            cg.alpha = 1;
        };

        return tween;
    }
}
