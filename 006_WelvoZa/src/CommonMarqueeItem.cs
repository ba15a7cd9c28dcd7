/*
 * Renders one ContentData entry as a card: a background image, plus a title, a corner badge, a
 * bottom-left label and a play button in detail view. SetData stores the data, activates the card,
 * lets BindView pick the simple or the detail layout from isSimpleView (which the owning component
 * sets), and rewires the play button. Background textures go through ImageLoader into a per-card
 * cache that is released in OnDestroy. Loading is skipped while the card is inactive, and OnEnable
 * retries it. The badge texture is fetched asynchronously through RequestCenter.
 */
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using UnityEngine.EventSystems;

public class CommonMarqueeItem : CompMarqueeItem<ContentData>, IPointerDownHandler, IPointerEnterHandler,
 IPointerExitHandler, IPointerUpHandler
{
    /// <summary>
    /// Target of the background image; when it is null, no background loads.
    /// </summary>
    public RawImage videoImg;
    public RawImage placeHoldImg;
    public Text videoName;
    public RawImage tipImg;
    public Texture vipTexture;
    public Texture limitTexture;
    public Texture ticketTexture;
    public Text leftdownMsg;
    public GameObject downTipBG;
    public Image leftDownLabIcon;
    public GameObject mask;
    /// <summary>
    /// Set by the owning component before SetData; when true, BindView shows the simple layout.
    /// </summary>
    public bool isSimpleView;
    /// <summary>
    /// Fallback width and height for the orientation check, used while the image rect is still
    /// zero-sized.
    /// </summary>
    public float itemWidth;
    public float itemHeight;

    public Button btnPlay;

    public override void SetData(ContentData data)
    {
        this.Data = data;
        // Hides the previous entry's badge so it does not show while the new one loads.
        if (tipImg != null) tipImg.gameObject.SetActive(false);
        // Activation comes before BindView so that the activeInHierarchy check in
        // ShowBackgroundImage can pass.
        gameObject.SetActive(true);
        BindView();
        // The click handler is removed before it is added, so each rebind keeps a single handler.
        btnPlay?.onClick.RemoveListener(OnPlayClick);
        btnPlay?.onClick.AddListener(OnPlayClick);
    }

    /// <summary>
    /// Reports this card and the data it currently holds.
    /// </summary>
    private void OnPlayClick()
    {
        OnItemClick?.Invoke(this, Data);
    }

    protected void BindView()
    {
        if (isSimpleView)
        {
            ShowSimpleView();
        }
        else
        {
            ShowDetailView();
        }
    }

    /// <summary>
    /// Textures loaded for this card, passed to ImageLoader and released in OnDestroy.
    /// </summary>
    private readonly List<Texture2D> textureCache = new List<Texture2D>();

    /// <summary>
    /// 展示简洁视图
    /// </summary>
    public virtual void ShowSimpleView()
    {
        if (this.Data == null)
        {
            Debug.LogError("CommonMarqueeItem ShowSimpleView no data");
            return;
        }
        // Simple view keeps only the background and hides every other element below.
        ShowBackgroundImage(this.Data);

        if (tipImg != null) tipImg.gameObject.SetActive(false);
        if (videoName != null) videoName.gameObject.SetActive(false);
        if (downTipBG != null) downTipBG.SetActive(false);
        if (leftDownLabIcon != null) leftDownLabIcon.gameObject.SetActive(false);
        if (mask != null) mask.SetActive(false);
        if (btnPlay != null) btnPlay.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示详情视图
    /// </summary>
    public virtual void ShowDetailView()
    {
        if (this.Data == null)
        {
            Debug.LogError("CommonMarqueeItem ShowDetailView no data");
            return;
        }
        ShowBackgroundImage(this.Data);
        if (mask != null) mask.SetActive(true);

        SetVideoName(Data.name);
        SetTipImg(Data);
        SetMediaInfoImg(Data);
        if (btnPlay != null) btnPlay.gameObject.SetActive(true);
    }

    /// <summary>
    /// 加载背景图片
    /// </summary>
    /// <param name="data"></param>
    protected virtual void ShowBackgroundImage(ContentData data)
    {
        if (data == null) return;
        if (videoImg == null) return;

        string picurl = IsVerticalItem(videoImg)
            ? data.h5pics.lowResolutionV
            : data.h5pics.lowResolutionH;
        if (string.IsNullOrEmpty(picurl))
        {
            picurl = data.h5pics.lowResolutionH;
        }

        // Inactive cards skip the load; OnEnable calls this again once the card is shown.
        if (gameObject.activeInHierarchy)
        {
            ImageLoader.Load(videoImg, placeHoldImg, picurl, textureCache);
        }
    }

    /// <summary>
    /// Treats a width-to-height ratio below 1 as portrait; for example, 200x300 gives about 0.67,
    /// so the card is vertical. When the rect is zero-sized, itemWidth and itemHeight decide, and
    /// if either is 0 the card counts as landscape.
    /// </summary>
    private bool IsVerticalItem(RawImage videoImage)
    {
        if (videoImage.rectTransform.rect.width != 0 && videoImage.rectTransform.rect.height != 0)
        {
            return videoImage.rectTransform.rect.width / videoImg.rectTransform.rect.height < 1;
        }

        return itemWidth != 0 && itemHeight != 0 && itemWidth / itemHeight < 1;
    }

    // 之所以使用OnEnable方法是为了加载过的图片不再重复加载
    private void OnEnable()
    {
        // Also covers backgrounds that ShowBackgroundImage skipped because the card was inactive.
        if (Data != null)
        {
            ShowBackgroundImage(Data);
        }
    }

    /// <summary>
    /// Returns every texture this card loaded through ImageLoader.
    /// </summary>
    private void OnDestroy()
    {
        ImageLoader.ReleaseResource(textureCache);
    }

    /// <summary> 设置角标 </summary>
    private void SetTipImg(ContentData data)
    {
        if (this.tipImg != null && data.tip_code != null)
        {
            this.tipImg.gameObject.SetActive(false);
            if (TipsTexture.subscriptsDic != null && TipsTexture.subscriptsDic.ContainsKey(data.tip_code) &&
                !string.IsNullOrEmpty(TipsTexture.subscriptsDic[data.tip_code].setA_url))
            {
                RequestCenter.GetTexture(TipsTexture.subscriptsDic[data.tip_code].setA_url, (tipTexture) =>
                {
                    // The callback runs later, so tipImg is checked again before it is used.
                    if (tipTexture != null && this.tipImg != null)
                    {
                        this.tipImg.gameObject.SetActive(true);
                        this.tipImg.texture = tipTexture;
                        RectTransform tipRect = this.tipImg.GetComponent<RectTransform>();
                        // Keeps the rect height and scales the width to the texture's aspect
                        // ratio; for example, a 60x30 texture with a rect height of 20 gives a
                        // width of 40.
                        float radio = tipTexture.width * 1.0f / tipTexture.height;
                        float height = tipRect.sizeDelta.y;
                        float width = height * radio;
                        this.tipImg.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
                    }
                }, null, true);
            }
        }
    }

    /// <summary> 设置文案信息 </summary>
    private void SetMediaInfoImg(ContentData data)
    {
        // Everything is reset first, so a combination of label type and program type not handled
        // below leaves the label hidden and empty.
        if (leftdownMsg != null && leftDownLabIcon != null && downTipBG != null) // 设置角标
        {
            downTipBG.SetActive(false);
            leftDownLabIcon.gameObject.SetActive(false);
            leftdownMsg.text = string.Empty;
            if (!string.IsNullOrEmpty(data.leftDownLabType) && !string.IsNullOrEmpty(data.leftDownConnerText))
            {
                switch (data.leftDownLabType)
                {
                    // An episode update shows the background, the icon and the text only for
                    // TV_PLAY or VARIETY_SHOW programs.
                    case "UPDATE_EP":
                        if (data.programTypeV2.Equals("TV_PLAY"))
                        {
                            downTipBG.SetActive(true);
                            leftDownLabIcon.gameObject.SetActive(true);
                            leftdownMsg.text = string.Format("<color=#C6C6C6>{0}</color>", data.leftDownConnerText);
                        }
                        else if (data.programTypeV2.Equals("VARIETY_SHOW"))
                        {
                            downTipBG.SetActive(true);
                            leftDownLabIcon.gameObject.SetActive(true);
                            leftdownMsg.text = string.Format("<color=#C6C6C6>{0}</color>", data.leftDownConnerText);
                        }
                        break;
                    // A score shows the icon and the text for MOVIE programs, with the background
                    // left hidden.
                    case "SCORE":
                        if(data.programTypeV2.Equals("MOVIE"))
                        {
                            downTipBG.SetActive(false);
                            leftDownLabIcon.gameObject.SetActive(true);
                            leftdownMsg.text = string.Format("<color=#E45D39>{0}</color>", data.leftDownConnerText);
                        }
                        break;
                }
            }
        }
    }

    /// <summary> 设置视频名称 </summary>
    private void SetVideoName(string videoNameText)
    {
        if (videoName == null)
        {
            return;
        }

        // Anchors and pivot all go to (0,0) with no offset, pinning the name to the bottom-left
        // corner of its parent.
        videoName.gameObject.SetActive(true);
        videoName.text = videoNameText;
        videoName.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
        videoName.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
        videoName.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
        videoName.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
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

    private void CursorEnter()
    {
    }

    private void CursorExit()
    {
    }

    /// <summary>
    /// 设置默认状态，解决部分场景下展示时不预期加载图片bug
    /// </summary>
    public void SetToDefault()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops any coroutines started on this card when it is hidden.
    /// </summary>
    private void OnDisable()
    {
        CursorExit();
        StopAllCoroutines();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
