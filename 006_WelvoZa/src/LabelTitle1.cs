/*
 * Header label with a main title and an optional secondary title that doubles as a jump button.
 * SetData shows the first label's title, or the component name when there are no labels. The
 * secondary title and its button appear only when a second label exists, and clicking it routes
 * through RouteAction using that second label's action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

 ///从左往右第一行表头
public class LabelTitle1 : AbstractLabel
{
    public const string compStyle = "LABEL-01";
    public Image backgroud;
    public Text MainTitle;

    public Text ViceTitle;
    public Button ViceBtn;
    [HideInInspector]
    public List<ExtraDataModel.Label> labelData;

    public Action<string> OnItemClick { get; set; }

    /// <summary>
    /// The listener is added here, so the button works only after OnCreate has run.
    /// </summary>
    public override void OnCreate()
    {
        if (ViceBtn != null)
        {
            ViceBtn.onClick.AddListener(OnClickJump);
        }
    }

    public override void SetData(ComponentModel compData)
    {
        labelData = compData.extraDataModel.labels;

        if (MainTitle != null)
        {
            if (labelData != null && labelData.Count > 0)
            {
                MainTitle.text = labelData[0].title;
            }
            else
            {
                MainTitle.text = compData.name;
            }
        }


        // Both are hidden first, so a model with fewer than two labels clears any secondary title
        // left from earlier data. ViceBtn is toggled only inside this ViceTitle check.
        if (ViceTitle != null)
        {
            ViceTitle.gameObject.SetActive(false);
            ViceBtn.gameObject.SetActive(false);

            if (labelData != null && labelData.Count > 1)
            {
                ViceTitle.text = labelData[1].title;

                ViceTitle.gameObject.SetActive(true);
                ViceBtn.gameObject.SetActive(true);
            }
        }
    }

    private void OnClickJump()
    {
        // Builds a new ContentData carrying only the second label's title and action and passes it
        // to RouteAction.Instance.Jump. Nothing happens when there is no second label or its
        // action is null.
        if (labelData != null && labelData.Count > 1)
        {

            if (labelData[1].action != null)
            {
                ContentData tmpAction = new ContentData();
                tmpAction.name = labelData[1].title;
                tmpAction.action = labelData[1].action;

                RouteAction.Instance.Jump(tmpAction);
            }
        }
    }
}
