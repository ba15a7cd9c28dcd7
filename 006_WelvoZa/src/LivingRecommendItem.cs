/*
 * Shows one recommendation entry with its title, subtitle and a poster that is loaded
 * asynchronously. It marks the entry that matches the current video and scrolls the title while
 * the item is highlighted. Releasing the pointer reports the entry to the callback given through
 * SetOnItemClick, then marks this item as selected.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LivingRecommendItem : ItemBase<LivingRecommendData>, IPointerDownHandler, IPointerUpHandler
{
    public Text title;
    public Text subTitle;
    public Text timeTxt;
    public RawImage poster;
    public GameObject selectImg;
    Action<LivingRecommendData> onItemClick;

    public override void SetData(LivingRecommendData data)
    {
        OnHighLightEvent.Get(gameObject, false).onHighLight = OnButtonHighLight;
        Data = data;
        title.text = data.name;
        subTitle.text = data.subTitle;
        string startTimeStr = CommonUtils.ParseMilisecondsTimeStampToDateTime(data.startTime).ToString("HH:mm");
        string endTimeStr = CommonUtils.ParseMilisecondsTimeStampToDateTime(data.endTime).ToString("HH:mm");
        timeTxt.text = string.Empty;
        HTTPController.Instance.GetPicture(data.h5pic.lowResolutionH, (Texture2D texture) =>
        {
            poster.texture = texture;

        });
        // The mark is cleared first, so a reused item is marked only when its pID equals the
        // current video's contId.
        SetButtonUnSelect();
        if(data.pID == VideoSourceAdapter.GetCurrentVideo()?.contId)
        {
            SetButtonSelect();
        }
    }

    public void SetButtonSelect()
    {
        selectImg.SetActive(true);
    }

    public void SetButtonUnSelect()
    {
        selectImg.SetActive(false);
    }

    public void SetOnItemClick(Action<LivingRecommendData> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    void OnButtonHighLight(GameObject go, bool isEnter)
    {
        Debug.LogError(go.name);
        if (isEnter && go == this.gameObject)
        {
            title.GetComponent<RollText>().Begin(title.rectTransform.anchoredPosition3D.y);
        }
        else
        {
            // Resets only when the title has moved off x = 0, and keeps its current y.
            if (title.rectTransform.anchoredPosition3D != new Vector3(0, title.rectTransform.anchoredPosition3D.y, 0))
            {
                title.GetComponent<RollText>().Reset(new Vector2(0, title.rectTransform.anchoredPosition3D.y));
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // When the cell sets it, this callback unmarks every item in the cell, including this one.
        // Marking must therefore come after the call, or the click would leave nothing selected.
        onItemClick?.Invoke(Data);

        SetButtonSelect();
    }
}
