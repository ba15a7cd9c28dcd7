/*
 * Displays one search-result tile. SetData shows or hides the tile, picks a corner badge from the
 * tip code, loads the poster, sets a lower-left label from the subtitle style and program type,
 * and then lays out the title. Pointer enter and exit swap the focus frame between the highlight
 * and normal textures, and OnDisable resets it to normal. Pointer up invokes the action given to
 * SetOnItemClick with the current Data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using IxvoRa.Class;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

public class SearchMovieMarqueeItem : ItemBase<PortalContentInfo>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public Texture highLightImg;
    public Texture normalImg;

    public RawImage focusImg;

    public RawImage videoImg;    //动图的预备图片

    public RawImage tipImg;

    public Text videoName;
    public Texture vipTexture;
    public Texture limitTexture;
    public Texture ticketTexture;

    public GameObject downTipBG;
    public Text leftdownMsg;
    public Image leftDownLabIcon;

    private Action<PortalContentInfo> onItemClick;

    private TextBussiness textBusiness;

    /// <summary>
    /// Looked up from BusinessManager on first use and cached in textBusiness.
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

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Enter");
        focusImg.texture = highLightImg;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        focusImg.texture = normalImg;
    }

    /// <summary>
    /// The click fires on pointer up; OnPointerDown does nothing.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onItemClick != null)
        {
            onItemClick(Data);
        }
    }

    public override void SetData(PortalContentInfo data)
    {
        Data = data;
        // Null data hides the tile and skips all layout below.
        if (Data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        //这是是设置角标的代码
        tipImg.gameObject.SetActive(false);
        TipsTexture.TipsType tipsType;
        // A null or unknown code makes TryParse fail, and a missing texture also leaves the badge
        // hidden.
        if (Enum.TryParse(data.shortMediaAsset?.tip?.code, out tipsType))
        {
            Texture tex = TipsTexture.GetTexture(tipsType);
            if (tex != null)
            {
                tipImg.gameObject.SetActive(true);
                tipImg.texture = tex;
                RectTransform tipimagerect = tipImg.GetComponent<RectTransform>();
                // Height stays fixed and width follows the texture's aspect, e.g. a 60×30 texture
                // at height 24 gives width 48.
                float acpect = tex.width * 1.0f / tex.height;
                float height = tipimagerect.sizeDelta.y; //高度不变，按照图片的比率进行修改宽度
                float width = height * acpect;
                tipImg.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            }
        }

        //这里是设置图片的代码
        if (Data.shortMediaAsset?.pics?.lowResolutionV != null)
        {
            HTTPController.Instance.GetPicture(Data.shortMediaAsset.pics.lowResolutionV
                , (texture) =>
                {
                    videoImg.texture = texture;
                });
        }

        // Clears the label state before a style is chosen, so a style with no match leaves it
        // empty.
        downTipBG.SetActive(false);
        leftDownLabIcon.gameObject.SetActive(false);
        leftdownMsg.text = string.Empty;

        // This line and SetVideoName dereference shortMediaAsset without ?., so data must carry a
        // non-null shortMediaAsset, as the marquee cell ensures.
        if (data.shortMediaAsset.subTxt != null && !string.IsNullOrEmpty(data.shortMediaAsset.subTxt.txt))
        {
            switch (data.shortMediaAsset.subTxt.subTxtStyle)
            {
                // TV_PLAY gets the series icon and VARIETY_SHOW the variety icon, both with
                // background and white text; other program types leave the label cleared.
                case "UPDATE_EP":
                    //剧集
                    if (data.shortMediaAsset.programTypeV2.Equals("TV_PLAY"))
                    {
                        leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.TV_SERIES);
                        downTipBG.SetActive(true);
                        leftDownLabIcon.gameObject.SetActive(true);
                        leftdownMsg.text = string.Format("<color=#FFFFFF>{0}</color>", data.shortMediaAsset.subTxt.txt);
                        break;
                    }
                    else if (data.shortMediaAsset.programTypeV2.Equals("VARIETY_SHOW"))
                    {
                        leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.VARIETY);
                        downTipBG.SetActive(true);
                        leftDownLabIcon.gameObject.SetActive(true);
                        leftdownMsg.text = string.Format("<color=#FFFFFF>{0}</color>", data.shortMediaAsset.subTxt.txt);
                        break;
                    }
                    break;
                case "SCORE":
                    // A score on a MOVIE shows the icon with orange text and no background.
                    if (data.shortMediaAsset.programTypeV2.Equals("MOVIE"))
                    {
                        //影片  
                        downTipBG.SetActive(false);
                        leftDownLabIcon.gameObject.SetActive(true);
                        leftdownMsg.text = string.Format("<color=#FF6000>{0}</color>", data.shortMediaAsset.subTxt.txt);
                        leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.MOVE);
                    }
                    break;
                default:
                    break;
            }
        };
        SetVideoName(Data.shortMediaAsset.name);
    }

    public void SetOnItemClick(Action<PortalContentInfo> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    private void OnDisable()
    {
        // Resetting here keeps a tile hidden while hovered from coming back highlighted.
        focusImg.texture = normalImg;
    }

    private void SetVideoName(string videoNameText)
    {
        videoName.text = videoNameText;
        // The measured text width is compared with the focus frame's width.
        float strWidth = TextBussiness.CalculateLengthOfText(videoName.text, videoName);
        float width = focusImg.GetComponent<RectTransform>().sizeDelta.x;
        // A title narrower than the frame is anchored bottom-centre, and a wider one bottom-left
        // so it starts at the left edge; e.g. with a frame 200 wide, a 150-wide title is centred.
        if (strWidth < width)
        {
            videoName.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0f);
            videoName.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0f);
            videoName.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
            videoName.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        }
        else
        {
            videoName.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0f);
            videoName.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0f);
            videoName.GetComponent<RectTransform>().pivot = new Vector2(0, 0f);
            videoName.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        }
    }
}
