/*
 * A cloud button that runs the base setup in Start and uses the base show-type and highlight
 * behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CloudOnSchoolLau : CloudButtonBase
{

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public override void ChangeButtonShowType(ButtonShowType showType)
    {
        base.ChangeButtonShowType(showType);
    }

    //增加动效
    public override void ShowHightLightButton()
    {
        base.ShowHightLightButton();
    }

    //隐藏按钮动效
    public override void HideHighLightBtn()
    {
        base.HideHighLightBtn();
    }
}
