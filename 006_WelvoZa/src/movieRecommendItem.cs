/*
 * A poster tile for a recommended programme. SetData finds any unassigned views by child path and
 * hides the tile for null data. It then resets the hover state, sets the title and corner badge,
 * loads and resizes the poster, and fills the lower-left label from the subtitle style and
 * programme type. Pointer enter scales the tile by 1.2, shows the frame and raises the lower-left
 * block; pointer exit undoes all three. Pointer up passes Data to the click callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

public class movieRecommendItem : ItemBase<PortalContentVO>
     , IPointerEnterHandler
     , IPointerExitHandler
     , IPointerDownHandler
     , IPointerUpHandler
{
    private System.Action<PortalContentVO> onItemClick;

    #region UI Component Definition
    public RawImage poster;
    public Image frame;

    public Text title;

    public RawImage tipImg;
    public Texture vipTexture;
    public Texture limitTexture;
    public Texture ticketTexture;

    public Text leftdownMsg;
    public Image leftDownLabIcon;

    public GameObject downTipBG;
    #endregion
    /// <summary>
    /// Parent RectTransform of leftdownMsg, found in SetData; it stays null before the first
    /// SetData, so the hover handlers check it.
    /// </summary>
    private RectTransform leftDownRoot;

    public void SetOnItemClick(System.Action<PortalContentVO> callback)
    {
        onItemClick = callback;
    }

    #region IEventHandler
    public void OnPointerDown(PointerEventData eventData)
    {
    }
    public void OnPointerEnter(PointerEventData eventData)
    {

        Debug.Log("DORROVO GuessYouLikeItem Enter");
        transform.localScale = Vector3.one * 1.2f;  //被选中时外框放大到1.2倍且显示外框
        frame.gameObject.SetActive(true);

        if (leftDownRoot != null)
        {
            // Raises the block from y -29 to -10 while the tile is enlarged; pointer exit and
            // SetData put it back at -29.
            leftDownRoot.anchoredPosition = new Vector2(-21, -10); //分类标签和评分的位置
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1;
        frame.gameObject.SetActive(false);
        if (leftDownRoot != null)
        {
            leftDownRoot.anchoredPosition = new Vector2(-21, -29);
        }
    }
    #endregion

    public override void SetData(PortalContentVO data)
    {
        Data = data;
        // Views not assigned in the inspector are looked up by child path on each call.
        poster = (poster == null) ? transform.Find("Mask/Poster").GetComponent<RawImage>() : poster;   //海报
        frame = (frame == null) ? transform.Find("Frame").GetComponent<Image>() : frame;    //录制框架
        title = (title == null) ? transform.Find("Frame/Title").GetComponent<Text>() : title;      //标题
        // Null data hides the tile before any of its fields are read; Data is still set to null.
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }


        leftDownRoot = leftdownMsg.transform.parent.GetComponent<RectTransform>();

        transform.localScale = Vector3.one * 1;
        frame.gameObject.SetActive(false);
        if (leftDownRoot != null)
        {
            leftDownRoot.anchoredPosition = new Vector2(-21, -29);
        }

        title.text = data.name; //电影标题

        tipImg.gameObject.SetActive(false);
        // A missing tip gives a null code, so no case matches and the badge stays hidden, as it
        // does for unknown codes.
        switch (data.tip?.code)
        {
            case "VIP":
                {
                    tipImg.gameObject.SetActive(true);  //显示右上角VIP
                    tipImg.texture = vipTexture;
                    break;
                }
            case "FREE_LIMIT":
                {
                    tipImg.gameObject.SetActive(true);  //显示右上角限免
                    tipImg.texture = limitTexture;
                    break;
                }
            case "USE_TICKET":
                {
                    tipImg.gameObject.SetActive(true);  //显示右上角票
                    tipImg.texture = ticketTexture;
                    break;
                }
        }


        HTTPController.Instance.GetPicture(data.pics.lowResolutionH, (Texture2D texture)  //加载电影海报
          =>
        {
            // Drops the texture if the tile was destroyed or given other data while the picture
            // was loading, so a late reply cannot overwrite a newer poster.
            if (this == null || !ReferenceEquals(Data, data)) return;
            poster.texture = texture;
            // texelSize is 1/width by 1/height, so x / y equals height / width. For example, a
            // 640×960 texture gives 960 / 640 = 1.5, so the poster becomes 320×480.
            poster.GetComponent<RectTransform>().sizeDelta = new Vector3(320, 320 * (texture.texelSize.x / texture.texelSize.y));
        });

        
        // The lower-left block is cleared first, so every path that sets nothing leaves it empty.
        downTipBG.SetActive(false);
        leftDownLabIcon.gameObject.SetActive(false); //隐藏分类标签
        leftdownMsg.text = string.Empty;  //清空评分

        if (!string.IsNullOrEmpty(data.subTxt.txt) && !string.IsNullOrEmpty(data.subTxt.txt))
        {
            // Only runs when the subtitle text is non-empty.
            switch (data.subTxt.subTxtStyle)
            {
                case "UPDATE_EP":
                    {
                        // Updated-episode text is shown only for TV plays and variety shows, with
                        // an icon, a background and white text; other types leave the block
                        // hidden.
                        if (data.programTypeV2.Equals("TV_PLAY"))
                        {
                            leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.TV_SERIES);
                            downTipBG.SetActive(true);
                            leftDownLabIcon.gameObject.SetActive(true);     //显示分类标签和评分
                            leftdownMsg.text = string.Format("<color=#FFFFFF>{0}</color>", data.subTxt.txt);//tvtap要求评分字体为白色FFFFFF
                        }
                        else if (data.programTypeV2.Equals("VARIETY_SHOW"))
                        {
                            leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.VARIETY);
                            downTipBG.SetActive(true);
                            leftDownLabIcon.gameObject.SetActive(true);     //显示分类标签和评分
                            leftdownMsg.text = string.Format("<color=#FFFFFF>{0}</color>", data.subTxt.txt);//tvtap要求评分字体为白色FFFFFF
                        }

                        break;
                    }
                case "SCORE":
                    {
                        // A score is shown only for movies, with orange text and no background.
                        if (data.programTypeV2.Equals("MOVIE"))
                        {
                            downTipBG.SetActive(false);
                            leftDownLabIcon.gameObject.SetActive(true);
                            leftdownMsg.text = string.Format("<color=#FF6000>{0}</color>", data.subTxt.txt);
                            leftDownLabIcon.sprite = TipsTexture.GetSprite(TipsTexture.LeftDownLabType.MOVE);
                        }

                        break;
                    }
                default:
                    // Other styles leave the block cleared.
                    return;
            }
        }
    }

    /// <summary>
    /// Passes Data as it is; nothing happens if no callback was set.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onItemClick != null)
        {
            onItemClick(Data);
        }

    }
}
