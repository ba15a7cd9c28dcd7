/*
 * Category tab for the app store's second level: SetData makes the item visible, sizes its
 * background from the measured name and leaves it unhighlighted; both highlight methods recolour
 * the background only when needBg is set, and both keep img_Choosen hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

public class AppStoreCategoryItem : UI_GroupButtonItem<AppSotreLevelTwoPageData>
{
    public Text itemNameText;
    public Image itemImage;
    private TextBussiness tb;
    private bool needBg;

    public override void SetData(AppSotreLevelTwoPageData data)
    {
        base.SetData(data);

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        tb = Singleton<BusinessManager>.Instance.GetBusiness<TextBussiness>(BusinessName.TextBusiness);
        // Measures the new name, which is written to the label later by HideHighLightBtn.
        float tagWidth = tb.CalculateLengthOfText(data.name, itemNameText);
        // The background is twice the measured text width at a fixed height of 45, e.g. a name
        // measuring 60 gives a 120 x 45 background.
        itemImage.rectTransform.sizeDelta = new Vector2(tagWidth*2, 45);
        //当前是否需要背景色
        needBg = data.needBg;
        // Without a background the image keeps its size but becomes fully transparent; needBg
        // stays false, so the highlight methods never restore its colour.
        if (!data.needBg)
        {
            Color c = itemImage.color;
            c.a = 0;
            itemImage.color = c;
        }
        HideHighLightBtn ();
    }

    public override void ShowHightLightButton ()
    {
        if (needBg)
        {
            itemImage.color = new Color32(59, 142, 191, 255);
        }
        itemNameText.text = "<color=#45B6D8>" + data.name + "</color>";
        img_Choosen.gameObject.SetActive (false);
    }

    public override void HideHighLightBtn ()
    {
        if (needBg)
        {
            itemImage.color = new Color32(56, 82, 100, 178);
        }
        itemNameText.text = "<color=#FFFFFF>" + data.name + "</color>";
        img_Choosen.gameObject.SetActive (false);
    }
}
