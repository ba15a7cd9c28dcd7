/*
 * Program date button: SetData shows the VIP icon when LivingBusiness says that date needs VIP,
 * picks a relative label for the date and starts unhighlighted. The highlight methods move and
 * recolour the button as the other living items do.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LivingProgramDateItem : UI_GroupButtonItem<TVStationProgramDateData>
{
    public Text dateText;
    public RectTransform itemContainer;
    public GameObject foucusImg;
    public GameObject vipIcon;
    private string displayStr;
    private LivingBusiness livingBusiness;

    public override void SetData (TVStationProgramDateData tvStationProgramDateData)
    {
        if(livingBusiness == null){
            livingBusiness = BusinessManager.Instance.GetBusiness<LivingBusiness> (BusinessName.LivingBusiness);
        }
        base.SetData (tvStationProgramDateData);
        vipIcon.SetActive (livingBusiness.CheckDataNeedVip (data.dateTime));
        // Any future time gets the tomorrow label. Days counts whole 24-hour spans, so a date 30
        // hours ago gives 1 and the yesterday label, while 50 hours ago gives 2 and a month/day
        // label.
        if (DateTime.Now < data.dateTime) {
            displayStr = "明天";
        } else if((DateTime.Now - data.dateTime).Days == 0){
            displayStr = "今天";
        }
        else if ((DateTime.Now - data.dateTime).Days == 1) {
            displayStr = "昨天";
        } else {
            displayStr = data.dateTime.ToString ("MM/dd");
        }
        HideHighLightBtn();
    }

    public override void ShowHightLightButton ()
    {
        itemContainer.anchoredPosition3D = new Vector3 (30, 0, 0);       //微微向右偏移
        dateText.text = "<color=#ffffff>" + displayStr + "</color>";
        foucusImg.SetActive (true);
    }

    public override void HideHighLightBtn () {
        itemContainer.anchoredPosition3D = new Vector3 (0, 0, 0);
        dateText.text = "<color=#a2b9d2>" + displayStr + "</color>";
        foucusImg.SetActive (false);
    }

    void OnDisable ()
    {
    }
}
