/*
 * Fades a GameObject in over half a second, first setting its CanvasGroup alpha to 0 and adding a
 * CanvasGroup if missing.
 */
using DG.Tweening;
using UnityEngine;

public class FadeInAnim: AbsAnimation
{
    protected override Tween CreateTween(GameObject gameObj)
    {
        CanvasGroup cg = gameObj.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = gameObj.AddComponent<CanvasGroup>();
        }

        cg.alpha = 0;
        return cg.DOFade(1.0f,0.5f);

    }

}
