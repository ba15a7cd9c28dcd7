using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Poster tile of a channel list page: picture, name and tip badge of one content. Pointer enter
/// shows the focus highlight, exit or disable hides it, and releasing the pointer reports the data
/// to the click handler.
/// </summary>
public class MoreMovieMarqueeItem : ItemBase<ContentData>, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public RawImage focusImg;
    public RawImage videoImg;
    public Text videoName;
    public RawImage tipImg;

    private Action<ContentData> onItemClick;

    public override void SetData(ContentData data)
    {
        Data = data;
        // A null entry hides the tile instead of leaving stale content from an earlier fill.
        if (Data == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        if (videoName != null)
        {
            videoName.text = Data.name;
        }

        SetTip(Data.tip_code);
        HTTPController.Instance.GetPicture(Data.picture_H_low, (texture) =>
        {
            // The tile may have been destroyed or refilled while the picture loaded.
            if (this != null && videoImg != null && Data == data)
            {
                videoImg.texture = texture;
            }
        });
    }

    /// <summary>
    /// A tip code that does not name a TipsType, or has no texture, leaves the badge hidden.
    /// </summary>
    private void SetTip(string tipCode)
    {
        if (tipImg == null)
        {
            return;
        }

        tipImg.gameObject.SetActive(false);
        TipsTexture.TipsType tipsType;
        if (!string.IsNullOrEmpty(tipCode) && Enum.TryParse(tipCode, out tipsType))
        {
            var texture = TipsTexture.GetTexture(tipsType);
            if (texture != null)
            {
                tipImg.texture = texture;
                tipImg.gameObject.SetActive(true);
            }
        }
    }

    public void SetOnItemClick(Action<ContentData> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (focusImg != null)
        {
            focusImg.gameObject.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (focusImg != null)
        {
            focusImg.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        // No exit event arrives when the tile is hidden while hovered.
        OnPointerExit(null);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onItemClick != null)
        {
            onItemClick(Data);
        }
    }
}
