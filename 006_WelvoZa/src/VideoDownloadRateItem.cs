using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000160 RID: 352
public class VideoDownloadRateItem : UI_GroupButtonItem<SeriesDownRateData>
{
    // Token: 0x04000975 RID: 2421
    public Image tip;

    // Token: 0x04000976 RID: 2422
    public Text rateDec;

    /// <summary>
    /// 被选中时候的图片
    /// </summary>
    public Sprite chooseIma;

    /// <summary>
    /// 没有被选中时候的图片
    /// </summary>
    public Sprite noChooseIma;

    public override void SetData(SeriesDownRateData data)
    {
        base.SetData(data);
        // The plain description is written here; the highlight methods wrap it in colour tags.
        this.rateDec.text = this.data.rateDesc.ToString();
    }

    // Token: 0x06000C33 RID: 3123 RVA: 0x000512C4 File Offset: 0x0004F4C4
    public override void ShowHightLightButton()
    {
        base.ShowHightLightButton();
        this.GetComponent<Image>().overrideSprite = chooseIma;
        // This wraps the plain description, so each call replaces any earlier colour tags.
        rateDec.text = "<color=#45B6D8>" + this.data.rateDesc.ToString() + "</color>";
    }

    // Token: 0x06000C34 RID: 3124 RVA: 0x0005122B File Offset: 0x0004F42B
    public override void HideHighLightBtn()
    {
        base.HideHighLightBtn();
        this.GetComponent<Image>().overrideSprite = noChooseIma;
        rateDec.text = "<color=#FFFFFF>" + this.data.rateDesc.ToString() + "</color>";
    }
}
