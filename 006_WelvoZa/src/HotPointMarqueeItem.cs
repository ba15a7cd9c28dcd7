/*
 * One card in a scrolling hot-content strip that shows a content name, a picture, an optional tip
 * badge and a lower-left label, highlights on hover and reports clicks. The caller sets data with
 * SetData(data, index), which shows or hides the card and lays out the name. The caller then calls
 * SetPicture, which picks by ContentType between full media decoration and a picture only. Picture
 * loading waits until no DOTween tween is playing, then passes the card's index back through the
 * callback. A click is reported on pointer up with the current Data, through the callback set by
 * SetOnItemClick.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using IxvoRa.Class;
#pragma warning disable CS0618
using DG.Tweening;
#pragma warning restore CS0618

public class HotPointMarqueeItem : ItemBase<ContentDataBase>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public RawImage focusImg;
    public RawImage videoImg;
    public Text videoName;
    public RawImage tipImg;
    public Texture vipTexture;
    public Texture limitTexture;
    public Texture ticketTexture;

    public Text leftdownMsg;
    public GameObject downTipBG;
    public Image leftDownLabIcon;

    private Action<ContentDataBase> onItemClick;
    private int index;

    private TextBussiness textBusiness;
    /// <summary>
    /// The text business is fetched from the business manager on first use and cached after that.
    /// </summary>
    private TextBussiness TextBussiness
    {
        get
        {
            if (textBusiness == null)
            {
                textBusiness = Singleton<BusinessManager>.Instance.GetBusiness<TextBussiness>(BusinessName.TextBusiness);
            }
            return textBusiness;
        }
    }

    public override void SetData(ContentDataBase data)
    {
    }

    public void SetData(ContentDataBase data, int _index)
    {

        Data = data;
        index = _index;
        // Null data hides the card and skips the rest, but the index is still stored.
        if (Data == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        // The tip badge is hidden here and shown again only by SetMediaDate.
        tipImg.gameObject.SetActive(false);
        SetVideoName(Data.name);
    }

    private void SetMediaDate(ContentData data, Action<int> action)
    {
        if (data == null)
        {
            return;
        }
        tipImg.gameObject.SetActive(false);
        TipsTexture.TipsType tipsType;
        if (Enum.TryParse(data.tip_code, out tipsType))
        {
            var texure = TipsTexture.GetTexture(tipsType);
            if (texure != null)
            {
                tipImg.gameObject.SetActive(true);
                tipImg.texture = texure;
                var rtf = tipImg.GetComponent<RectTransform>();
                // The badge keeps the texture's aspect ratio at the rect's current height: a 60×30
                // texture in a rect 24 high gets width 48.
                var ratio = (float)texure.width / (float)texure.height;
                var height = rtf.sizeDelta.y;
                var width = height * ratio;
                tipImg.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            }
        }
        SetItemImage(data, action);
        downTipBG.SetActive(false);
        leftDownLabIcon.gameObject.SetActive(false);
        leftdownMsg.text = String.Empty;

        // The label is drawn only when both type and text are present; the three lines above reset
        // it first, so any unmatched combination leaves it hidden.
        if (!string.IsNullOrEmpty(data.leftDownLabType) && !string.IsNullOrEmpty(data.leftDownConnerText))
        {
            switch (data.leftDownLabType)
            {
                // UPDATE_EP shows background, type icon and white text, but only for TV_PLAY or
                // VARIETY_SHOW. SCORE shows icon and orange text without background, but only for
                // MOVIE.
                case "UPDATE_EP":
                    if (data.programTypeV2.Equals("TV_PLAY"))
                    {
                        leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.TV_SERIES);
                        downTipBG.SetActive(true);
                        leftDownLabIcon.gameObject.SetActive(true);
                        leftdownMsg.text = string.Format("<color=#FFFFFF>{0}</color>", data.leftDownConnerText);
                    }
                    else if (data.programTypeV2.Equals("VARIETY_SHOW"))
                    {
                        leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.VARIETY);
                        downTipBG.SetActive(true);
                        leftDownLabIcon.gameObject.SetActive(true);
                        leftdownMsg.text = string.Format("<color=#FFFFFF>{0}</color>", data.leftDownConnerText);
                    }

                    break;
                case "SCORE":
                    if (data.programTypeV2.Equals("MOVIE"))
                    {
                        downTipBG.SetActive(false);
                        leftDownLabIcon.gameObject.SetActive(true);
                        leftdownMsg.text = string.Format("<color=#FF6000>{0}</color>", data.leftDownConnerText);
                        leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.MOVE);
                    }
                    break;

            }
        }
    }

    public void SetPicture(Action<int> action)
    {
        switch (Data.ContentType)
        {

            case "":
            case "4":
                // The as cast gives null when Data is not a ContentData, and SetMediaDate then
                // returns at once without loading the picture.
                SetMediaDate(Data as ContentData, action);
                break;
            case "1":
            case "2":
            case "3":
            case "10":
                // These types load only the picture; a ContentType not listed here loads nothing.
                SetItemImage(Data, action);
                break;
        }

    }

    private void SetItemImage(ContentDataBase data, Action<int> action)
    {
        if (data != null)
        {
            StartCoroutine(WaitTweenComplete(data, action));
        }
    }

    /// <summary>
    /// 等待滚动动画完成再拉图片资源，防止拉资源过程造成动画卡顿
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitTweenComplete(ContentDataBase data, Action<int> action)
    {
        // Polls once per frame, and treats both a null and an empty list as no tween playing.
        while (DOTween.PlayingTweens() != null && DOTween.PlayingTweens().Count > 0)
        {
            yield return new WaitForEndOfFrame();
        }
        int width = 0;
        int height = 0;
        // Index 0 keeps width and height at 0; every other index, whatever its value, requests
        // 440×226.
        switch (index)
        {
            case 0:
                break;
            case 1:
            case 2:
            default:
                width = 440;
                height = 226;
                break;
        }
        HTTPController.Instance.GetPicture(data.picture_H_low, (texture) =>
        {
            videoImg.texture = texture;
            // The caller gets the card's index back after the texture is set, so it can tell which
            // card finished.
            action?.Invoke(index);
        }, width, height);
    }

    private void SetVideoName(string videoNameText)
    {
        videoName.text = videoNameText;
        // Text wider than the focus frame is anchored bottom-left, and narrower text is centred at
        // the bottom; with a frame 440 wide, a name 300 wide is centred.
        var videoWidth = this.TextBussiness.CalculateLengthOfText(videoName.text, videoName);
        var defaultWidth = focusImg.GetComponent<RectTransform>().sizeDelta.x;

        if (videoWidth < defaultWidth)
        {
            videoName.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0);
            videoName.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0);
            videoName.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0);
            videoName.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
        else
        {
            videoName.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            videoName.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
            videoName.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
            videoName.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorEnter();

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CursorExit();
    }

    public void SetOnItemClick(Action<ContentDataBase> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    private void CursorEnter()
    {
        focusImg.gameObject.SetActive(true);
    }

    private void CursorExit()
    {
        focusImg.gameObject.SetActive(false);
    }

    public void SetToDefault()
    {
        this.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Hiding the focus frame on disable means a card that is enabled again later does not
        // start highlighted.
        CursorExit();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Nothing happens when no click handler has been set.
        if (onItemClick != null)
        {
            onItemClick(Data);
        }
    }
}
