/*
 * A channel tile shows the station name, the programme now playing, a start–end time and a poster
 * loaded over HTTP. Pointer enter shows the highlight and starts the subtitle scroll, pointer exit
 * hides the highlight and resets the scroll, and pointer up passes the tile's data to the click
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LivingChannelItem : ItemBase<TVStationChannelData>
    , IPointerDownHandler
    , IPointerEnterHandler
    , IPointerExitHandler
    , IPointerUpHandler
{
    public GameObject choosen;
    
    // 缩略图
    public RawImage poster;
    public Text titleTxt;
    public Text subTitleTxt;
    public Text timeTxt;

    /// <summary>
    /// Found in SetData; it stays null if the subtitle has no RollText, so the hover handlers check
    /// it first.
    /// </summary>
    protected RollText rollText;

    protected Action<TVStationChannelData> onItemClick;

    public override void SetData(TVStationChannelData data)
    {
        Data = data;

        rollText = subTitleTxt.GetComponent<RollText>();
        choosen.gameObject.SetActive(false);
        titleTxt.text = data.name;
        subTitleTxt.text = data.nowPlaying;
        timeTxt.text = data.startTime + "-" + data.endTime;

        //加载电视海报
        HTTPController.Instance.GetPicture(Data.h5pics.lowResolutionH,
            (Texture2D texture)
            =>
        {
            // The picture arrives later, so the poster reference is checked before use.
            if (poster != null)
            {
                poster.texture = texture;
            }
        });


    }

    public void SetOnItemClick(Action<TVStationChannelData> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    #region IEventHandler
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        choosen.gameObject.SetActive(true);
        if (rollText != null)
        {
            rollText.Begin(0.0f);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        choosen.gameObject.SetActive(false);
        if (rollText != null)
        {
            rollText.Reset();
        }
    }

    /// <summary>
    /// Hides the highlight when disabled, so a tile shown again does not keep its old hover state.
    /// </summary>
    public void OnDisable()
    {
        choosen.gameObject.SetActive(false);
    }

    /// <summary>
    /// Virtual so a derived tile can add selection behaviour after the click.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData eventData)
    {
        onItemClick?.Invoke(Data);
    }
    #endregion
}
