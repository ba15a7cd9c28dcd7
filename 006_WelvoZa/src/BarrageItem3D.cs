/*
 * A 3D scrolling comment that reuses the 2D item's text, width and own-comment styling. It starts
 * at local x 30, fades in over one second and moves at half the 2D speed. It fades out once its
 * anchored x passes a width-dependent threshold. It is returned to the pool and removed from the
 * manager's on-screen list only after the one-second fade-out ends, so it still counts as shown
 * during the fade.
 */
using DG.Tweening;
using WelvoZa;
using IxvoRa.Class;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 代表一条3d弹幕
/// </summary>
public class BarrageItem3D : BarrageItem
{
    Vector3 firstPosition = new Vector3(30, 0, 0);
    private float positionX = -135f;
    private float barrage3dMoveSpeed = 0.5f;
    /// <summary>
    /// This field is separate from the base class's private field of the same name, which this
    /// class never sets.
    /// </summary>
    private SearchBarrageItem searchBarrageItem;
    private bool isFadingOut;
    /// <summary>
    /// 为弹幕设置数据
    /// </summary>
    public override void SetData(SearchBarrageItem searchbarrageItem)
    {
        searchBarrageItem = searchbarrageItem;
        // Reset because pooled objects are reused; without it, a recycled item would never fade
        // out again.
        isFadingOut = false;

        //更改文本初始坐标
        transform.localPosition = firstPosition;

        BarrageTxt.text = searchbarrageItem.msg;
        BarrageTxt.color = Color.white;
        LayoutRebuilder.ForceRebuildLayoutImmediate(BarrageTxt.GetComponent<RectTransform>());
        TextWidth = BarrageTxt.preferredWidth * BarrageManager.Instance.textScale;

        outline.enabled = true;
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            if (searchbarrageItem.uid == SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId)
            {
                Vector2 textSize = new Vector2(BarrageTxt.preferredWidth, BarrageTxt.preferredHeight);
                BarrageTxt.color = this.color;
                BottomLine.rectTransform.sizeDelta = new Vector2(textSize.x, lineHeight);
                outline.enabled = SingletonSuperMono<AccountManager>.Instance.IsLogin && searchbarrageItem.uid == SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId;
                outline.enabled = false;
            }
        }
        gameObject.SetActive(true);
        // Alpha starts at 0 so the DOTween fade rises from transparent to opaque over one second.
        gameObject.GetComponent<CanvasGroup>().alpha = 0;
        gameObject.GetComponent<CanvasGroup>().DOFade(1, 1);
        BottomLine.gameObject.SetActive(SingletonSuperMono<AccountManager>.Instance.IsLogin && searchbarrageItem.uid == SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId);
    }
    public override void Update()
    {
        // barrage3dMoveSpeed of 0.5 halves the manager's speed.
        transform.Translate(Vector3.left * Time.deltaTime * BarrageManager.Instance.BarrageMoveSpeed * barrage3dMoveSpeed * MediaPlayerManager.Instance.mediaPlayer.Speed);
        // This test uses the anchored position, not the world position. It stays true on every
        // frame after the threshold, so the fade-out tween is started only once per display.
        if (!isFadingOut && transform.GetComponent<RectTransform>().anchoredPosition.x < positionX + TextWidth)
        {
            isFadingOut = true;
            // Example: a TextWidth of 28 gives a threshold of -135 + 28 = -107, so wider text
            // starts fading earlier.
            gameObject.GetComponent<CanvasGroup>().DOFade(0, 1).OnComplete(() =>
            {
                // Alpha is forced to 0 before release so that a reused object starts hidden.
                gameObject.GetComponent<CanvasGroup>().alpha = 0;
                GameObjectPool.ReleaseObject(gameObject);
                BarrageManager.Instance.CurrentShowItems.Remove(searchBarrageItem);
            });
        }

    }
}
