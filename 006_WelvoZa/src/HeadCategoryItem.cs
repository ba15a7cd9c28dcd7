using UnityEngine;
using UnityEngine.UI;

// Token: 0x020002CA RID: 714
public class HeadCategoryItem : UI_GroupButtonItem<MoreWonderfulLevelTwoPageData>
{
    public Text itemNameText;

    // Token: 0x06000F7D RID: 3965 RVA: 0x0004FAA8 File Offset: 0x0004DCA8
    public override void SetData(MoreWonderfulLevelTwoPageData data)
    {
        base.SetData(data);
        // The layout is rebuilt before the text is set; HideHighLightBtn writes the name in with
        // its colour tags.
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.itemNameText.GetComponent<RectTransform>());
        this.HideHighLightBtn();
    }

    // Token: 0x06000F7E RID: 3966 RVA: 0x0004FAC8 File Offset: 0x0004DCC8
    public override void ShowHightLightButton()
    {
        this.itemNameText.text = "<color=#00ACFB>" + this.data.name + "</color>";
        // The choose image stays hidden in both states, so highlight shows only as the text
        // colour.
        this.img_Choosen.gameObject.SetActive(false);
    }

    // Token: 0x06000F7F RID: 3967 RVA: 0x0004FAFC File Offset: 0x0004DCFC
    public override void HideHighLightBtn()
    {
        this.itemNameText.text = "<color=#FFFFFF>" + this.data.name + "</color>";
        this.img_Choosen.gameObject.SetActive(false);
    }
}
