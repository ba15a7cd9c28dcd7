/*
 * Shows one playback rate option whose first and last entries use their own end sprites. SetData
 * picks the normal, first or last sprites for the idle, highlighted, pressed and disabled states,
 * then sets the item size and marks the layout for rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

// Token: 0x0200016B RID: 363
public class VideoResolutionItem : UI_GroupButtonItem<IndexSeriesPlayRateData>
{
    // Token: 0x0400097B RID: 2427
    public Sprite normalSprite;
    public Sprite normalHightLight;
    public Sprite firstSprite;
    public Sprite firstSpriteHightLight;
    public Sprite lastSprite;
    public Sprite lastSpriteHighLight;

    public Text rateText;

    public override void SetData(IndexSeriesPlayRateData data)
    {
        base.SetData(data);
        this.rateText.text = data.seriesPlayRateData.rateDesc;
        // When an entry is both first and last, the first sprites win.
        this.GetComponent<Image>().sprite = data.isFirstData ? this.firstSprite : (data.isLastData ? this.lastSprite : this.normalSprite);
        this.GetComponent<Button>().spriteState = new SpriteState
        {
            highlightedSprite = data.isFirstData ? this.firstSpriteHightLight : (data.isLastData ? this.lastSpriteHighLight : this.normalHightLight),
                pressedSprite = data.isFirstData ? this.firstSpriteHightLight : (data.isLastData ? this.lastSpriteHighLight : this.normalHightLight),
                disabledSprite = data.isFirstData ? this.firstSprite : (data.isLastData ? this.lastSprite : this.normalSprite)
        };
        // Each entry is 157 wide; first and last entries are 73 tall and the others are 60.
        this.GetComponent<RectTransform>().sizeDelta = (data.isFirstData || data.isLastData ? new Vector2(157, 73) : new Vector2(157, 60));
        LayoutRebuilder.MarkLayoutForRebuild(this.GetComponent<RectTransform>());
    }
}
