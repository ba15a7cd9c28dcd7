/*
 * List item for a TV channel. SetData fills in the title, now-playing text and time range, and
 * requests a cached poster texture. A "choosen" marker shows on hover or selection. On pointer
 * exit the marker stays on while the channel's pID matches the current video's asset, so the
 * playing channel stays marked. Pointer release selects the item and then invokes the click
 * callback, the reverse of the base order.
 */
using LitJson;
using WelvoZa;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TVStation05Item : ExposableItem<TVStationChannelDataModel>,IPointerEnterHandler,IPointerExitHandler
{
    public GameObject choosen;
    public RawImage poster;
    public Text titleTxt;
    public Text subTitleTxt;
    public Text timeTxt;
    public RollText rollText;

    protected override void OnSeleted()
    {
        choosen.SetActive(true);
    }
    protected override void OnDeseleted()
    {
        choosen.SetActive(false);
    }

    public override void SetData(TVStationChannelDataModel data)
    {
        Data = data;
        choosen.gameObject.SetActive(false);
        titleTxt.text = data.name;
        subTitleTxt.text = data.nowPlaying;
        timeTxt.text = data.startTime + "-" + data.endTime;
        // Stops the scrolling title from taking raycasts, so it does not block pointer events
        // meant for this item.
        rollText.text.raycastTarget = false;
        // The callback checks that the poster still exists, because the texture can arrive after
        // this item is destroyed.
        RequestCenter.GetTexture(Data.h5pics.lowResolutionH, texture =>
        {
            if (poster != null && !poster.IsDestroyed())
            {
                poster.texture = texture;
            }
        },isCache:true);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        choosen.gameObject.SetActive(true);
        if(rollText != null)
            rollText.Begin(0);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (VideoSourceAdapter.currentVideo == null || Data.pID != VideoSourceAdapter.currentVideo.assetId)
        {
            choosen.gameObject.SetActive(false);
        }
        if(rollText != null)
            rollText.Reset();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        Select();
        OnItemClick?.Invoke(this, Data);
    }
}
