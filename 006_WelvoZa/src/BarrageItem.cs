/*
 * A 2D scrolling comment. SetData places it at the right edge, styles it and records its scaled
 * width. Update then slides it left each frame until it passes the left bound minus its width, and
 * at that point returns it to the pool and drops it from the manager's on-screen list.
 */
using DG.Tweening;
using WelvoZa;
using IxvoRa.Class;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 代表一条2d弹幕
/// </summary>
public class BarrageItem : MonoBehaviour
{
    public Text BarrageTxt;
    public Image BottomLine;
    public Outline outline;
    protected float TextWidth;
    protected float lineHeight = 2f;
    protected Color color = new Color(0.133f, 0.666f, 0.968f, 1);
    /// <summary>
    /// Local start x is RightPosition, and the world-x exit test is measured from LeftPosition.
    /// </summary>
    float LeftPosition = -55f;
    float RightPosition = 55f;

    private SearchBarrageItem searchBarrageItem;

    /// <summary>
    /// 为弹幕设置数据
    /// </summary>
    public virtual void SetData(SearchBarrageItem searchbarrageItem)
    {
        searchBarrageItem = searchbarrageItem;

        //更改文本初始坐标
        transform.localPosition = new Vector3(RightPosition, 0, 0);

        BarrageTxt.text = searchBarrageItem.msg;
        BarrageTxt.color = Color.white;
        LayoutRebuilder.ForceRebuildLayoutImmediate(BarrageTxt.GetComponent<RectTransform>());

        outline.enabled = true;

        // Forcing the layout rebuild first makes preferredWidth reflect the new text. Scaling by
        // textScale puts the width in the item's scaled units, for example 500 × 0.056 = 28.
        TextWidth = BarrageTxt.preferredWidth * BarrageManager.Instance.textScale;
        // The user's own comment gets the highlight colour, an underline as wide as the text and
        // no outline.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            if (searchBarrageItem.uid == SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId)
            {
                Vector2 textSize = new Vector2(BarrageTxt.preferredWidth, BarrageTxt.preferredHeight);
                BarrageTxt.color = this.color;
                BottomLine.rectTransform.sizeDelta = new Vector2(textSize.x, lineHeight);
                outline.enabled = false;
            }
        }
        gameObject.SetActive(true);
        BottomLine.gameObject.SetActive(SingletonSuperMono<AccountManager>.Instance.IsLogin && searchBarrageItem.uid == SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId);
    }


    public virtual void Update()
    {
        // The manager sets its speed to zero on pause or loading, which freezes the items; the
        // player's playback speed also scales the movement.
        transform.Translate(Vector3.left * Time.deltaTime * BarrageManager.Instance.BarrageMoveSpeed * MediaPlayerManager.Instance.mediaPlayer.Speed);
        // Example: a TextWidth of 28 gives an exit threshold of -83 in world x.
        if (transform.position.x < LeftPosition - TextWidth)
        {
            BarrageManager.Instance.CurrentShowItems.Remove(searchBarrageItem);
            GameObjectPool.ReleaseObject(gameObject);
        }
        
    }
}
