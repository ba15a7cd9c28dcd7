/*
 * Labels one page of episodes as a numbered range such as "37~72", with each page covering 36
 * episodes. SetData builds the range text once. Highlighting only recolours that text and turns
 * off raycasts on the background, so the chosen page stops catching pointer hits.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Token: 0x02000179 RID: 377
public class VideoEpisodeRangeItem : UI_GroupButtonItem<EpisodeRangeData>, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    // Token: 0x040009D1 RID: 2513
    private string numberStr = string.Empty;

    // Token: 0x040009D2 RID: 2514
    public Text textNumber;

    // Token: 0x040009D3 RID: 2515
    public Image backGroud;

    public override void SetData(EpisodeRangeData data)
    {
        base.SetData(data);
        int num = (data.index + 1) * 36;
        int num2 = data.index * 36 + 1;
        // Example: index 1 with totalCount 50 gives num 72 and num2 37; since 50 < 72 the range
        // ends at 50, giving "37~50". With totalCount 100 it ends at 72.
        int num3 = (data.totalCount >= num) ? (num2 + 36 - 1) : data.totalCount;
        this.numberStr = num2.ToString() + "~" + num3.ToString();
        this.HideHighLightBtn();
    }

    // Token: 0x06000C6B RID: 3179 RVA: 0x00050129 File Offset: 0x0004E329
    public override void ShowHightLightButton()
    {
        this.backGroud.raycastTarget = false;
        this.TextShowHighLight();
    }

    // Token: 0x06000C6C RID: 3180 RVA: 0x0005013D File Offset: 0x0004E33D
    public override void HideHighLightBtn()
    {
        this.backGroud.raycastTarget = true;
        this.TextHideHighLight();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {

    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }

    private void TextShowHighLight()
    {
        this.textNumber.text = "<color=#00a6f9>" + this.numberStr + "</color>";
    }

    private void TextHideHighLight()
    {
        this.textNumber.text = "<color=#5a6c7f>" + this.numberStr + "</color>";
    }

    private void OnDisable()
    {
    }
}
