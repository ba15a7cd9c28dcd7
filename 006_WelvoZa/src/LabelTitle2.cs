/*
 * Second header style. The first label's title, or the component name, fills MainTitle, and a
 * second label's title is shown on a change button. Pressing that button raises OnChangeClick
 * instead of routing anywhere itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

///从左往右第二行表头
public class LabelTitle2 : AbstractLabel {
    public const string compStyle = "LABEL-02";
    public Button ChangeBtn;

    public Text MainTitle;
    public Text ChangeText;

    private List<ExtraDataModel.Label> labelData;
    private String LGConfigAction = "";

    public Action<string> OnChangeClick { get; set; }

    /// <summary>
    /// Unity calls Start once, before the first frame update, so the listener is registered once
    /// per instance.
    /// </summary>
    private void Start()
    {
        if (ChangeBtn != null)
        {
            ChangeBtn.onClick.AddListener(OnClickJump);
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

        if (ChangeText != null)
        {
            // Hidden first, as in LabelTitle1, so data with fewer than two labels clears any
            // previous change label.
            ChangeText.gameObject.SetActive(false);
            ChangeBtn.gameObject.SetActive(false);

            if (labelData != null && labelData.Count > 1)
            {
                ChangeText.text = labelData[1].title;
                ChangeText.gameObject.SetActive(true);
                ChangeBtn.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Invokes OnChangeClick with LGConfigAction, but only if a handler has been assigned.
    /// </summary>
    private void OnClickJump()
    {
        if (OnChangeClick != null)
            OnChangeClick(LGConfigAction);
    }
}
