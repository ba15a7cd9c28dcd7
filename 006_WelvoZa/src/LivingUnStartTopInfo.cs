/*
 * Fills the top block of the not-started live panel with the program title and its formatted start
 * time, then sizes the block from its visible parts. SetData runs title, then time, then height,
 * because the height reads the title text's preferred height after the new text is set.
 */
using WelvoZa;
using IxvoRa.Method;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LivingUnStartTopInfo : BaseInfoTextController
{
    public long startTime;
    public InfoTextItem titleText;
    public InfoTextItem timeText;
    public DynamicRectBlock dynamic;
    public RectTransform[] TopSizeTransforms;

    public void SetData(PendantProgramModel data)
    {
        SetTitleData(data);
        SetTimeData(data);
        dynamic.SetRectBlockSize(0, GetModelHeight());
        transform.localPosition = Vector3.zero;
    }

    public void SetTitleData(PendantProgramModel data)
    {
        string title = "";
        titleText.infoText.GetComponent<RectTransform>().sizeDelta = new Vector2(550, 49);
        if (data.title == null)
        {
            title = "";
        }
        else
        {
            // A null or empty title both give an empty string.
            title = data.title == "" ? "" : data.title;
        }

        List<string> titleBuilder = new List<string>
        {
            title
        };
        titleText.SetTitleData(titleBuilder, "",26.5f,true);

    }

    public void SetTimeData(PendantProgramModel data)
    {
        startTime = data.startTime;
        if (startTime>0)
        {
            // The start time is formatted as year, month, day and hour:minute with a start suffix.
            // A start time of zero or less leaves the previous time text.
            string time = CommonUtils.ParseMilisecondsTimeStampToDateTime(startTime).ToString("yyyy年MM月dd日 HH : mm");
            timeText.infoText.text = time+"开始";
        }

    }

    public override float GetModelHeight()
    {
        float height = 0;
       
        foreach (var item in TopSizeTransforms)
        {
            if (item.gameObject.activeInHierarchy)
            {
                height += item.sizeDelta.y;
            }
        }
        // Element 0's rect height is swapped for its Text's preferred height, so it needs a Text
        // component. Example: active heights 49 and 40 with a preferred height of 98 give
        // 49+40-49+98 = 138.
        height = height-TopSizeTransforms[0].sizeDelta.y+TopSizeTransforms[0].GetComponent<Text>().preferredHeight;
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x,height);
        return height;

    }



}
