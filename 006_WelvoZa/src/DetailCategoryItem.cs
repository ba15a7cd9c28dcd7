using UnityEngine;
using UnityEngine.UI;

// Token: 0x020002C8 RID: 712
public class DetailCategoryItem : UI_GroupButtonItem<string>
{
    public Text itemNameText;

    // Token: 0x06000F78 RID: 3960 RVA: 0x0004FA07 File Offset: 0x0004DC07
    public override void SetData(string data)
    {
        base.SetData(data);
        this.HideHighLightBtn();
    }

    // Token: 0x06000F79 RID: 3961 RVA: 0x0004FA16 File Offset: 0x0004DC16
    public override void ShowHightLightButton()
    {
        // The colour is wrapped around the raw data each time, so the label relies on rich text
        // being enabled on itemNameText.
        this.itemNameText.text = "<color=#0000FF>" + this.data + "</color>";
        this.img_Choosen.gameObject.SetActive(true);
    }

    // Token: 0x06000F7A RID: 3962 RVA: 0x0004FA44 File Offset: 0x0004DC44
    public override void HideHighLightBtn()
    {
        // Rebuilt from data rather than from the current text, so the colour tags never stack up.
        this.itemNameText.text = "<color=#000000>" + this.data + "</color>";
        this.img_Choosen.gameObject.SetActive(false);
    }
}
