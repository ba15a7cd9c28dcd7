/*
 * Channel category button whose name is rewritten with colour markup for each state; the overrides
 * skip the base, so the Button stays interactable while highlighted and only img_Choosen toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelCategoryItem : UI_GroupButtonItem<MoreWonderfulLevelOnePageData>
{
    public Text normalNameText;
    
    public override void SetData(MoreWonderfulLevelOnePageData data)
    {
        base.SetData(data);

        normalNameText.text = data.name;
        HideHighLightBtn();
    }

    public override void ShowHightLightButton()
    {
        normalNameText.text = "<color=#00ACFB>" + data.name + "</color>";
        img_Choosen.gameObject.SetActive (true);
    }

    public override void HideHighLightBtn()
    {
        normalNameText.text = "<color=#FFFFFF>" + data.name + "</color>";
        img_Choosen.gameObject.SetActive (false);
    }
}
