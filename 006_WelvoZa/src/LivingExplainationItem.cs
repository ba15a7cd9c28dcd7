/*
 * Renders one explanation entry with its title, subtitle and a poster loaded asynchronously from
 * the low-resolution image. It marks itself when it matches the playing video. Highlight events
 * scroll or reset the title, and pointer release reports the entry and marks it.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class LivingExplainationItem : ItemBase<LivingExplanationData>, IPointerDownHandler, IPointerUpHandler
{
    public Text title;
    public Text subTitle;
    public Text timeTxt;
    public RawImage poster;
    public GameObject selectImg;
    private Action<LivingExplanationData> onItemClick;
    public override void SetData(LivingExplanationData data)
    {
        OnHighLightEvent.Get(gameObject, false).onHighLight = OnButtonHighLight;
        Data = data;
        title.text = data.name;
        subTitle.text = data.subTitle;
        var startTime = CommonUtils.ParseMilisecondsTimeStampToDateTime(data.startTime);
        var endTime = CommonUtils.ParseMilisecondsTimeStampToDateTime(data.endTime);
        // The time text is always left empty.
        timeTxt.text = string.Empty;
        HTTPController.Instance.GetPicture(data.h5pic.lowResolutionH, (texture2D) => { poster.texture = texture2D; });
        // Selection is reset first, then restored only when pID equals the current video's contId.
        SetButtonUnSelect();
        if (data.pID == VideoSourceAdapter.GetCurrentVideo()?.contId)
        {
            SetButtonSelect();
        }

    }

    public void SetOnItemClick(Action<LivingExplanationData> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    /// <summary>
    /// 设置选中
    /// </summary>
    public void SetButtonSelect()
    {
        selectImg.SetActive(true);
    }

    public void SetButtonUnSelect()
    {
        selectImg.SetActive(false);
    }

    private void OnButtonHighLight(GameObject go, bool isEnter)
    {
        if (isEnter && go == gameObject)
        {
            // 增加跑马灯
             title.GetComponent<RollText>().Begin(title.rectTransform.anchoredPosition3D.y);
        }
        else
        {
            // Resets only when x or z differs from zero; y is kept.
            if (title.rectTransform.anchoredPosition3D != new Vector3(0, title.rectTransform.anchoredPosition3D.y, 0))
            {
                title.GetComponent<RollText>().Reset(new Vector2(0, title.rectTransform.anchoredPosition3D.y));
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Invoking before marking lets the cell clear all marks without removing this one.
        onItemClick?.Invoke(Data);
        SetButtonSelect();
    }
}
