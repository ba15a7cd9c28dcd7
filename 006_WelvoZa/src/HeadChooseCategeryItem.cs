/*
 * Shows one filter category name and fits the button width to its contents. SetData shows the
 * name, turns the disIma image on and starts a coroutine that sets the item width after the frame
 * ends. SetFirst hides disIma for the item that should not show it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HeadChooseCategeryItem : UI_GroupButtonItem<MoreFilterHeadPageData>
{
    public Text itemNameText;

    public Image disIma;

    public override void SetData(MoreFilterHeadPageData data)
    {
        base.SetData(data);
        LayoutRebuilder.ForceRebuildLayoutImmediate(itemNameText.GetComponent<RectTransform>());
        itemNameText.text = data.name;
        HideHighLightBtn();
        disIma.gameObject.SetActive(true);
        StartCoroutine(SetBgSize(60));
    }

    public void SetFirst()
    {
        disIma.gameObject.SetActive(false);
    }

    public override void ShowHightLightButton()
    {
    }

    public override void HideHighLightBtn()
    {
    }

    IEnumerator SetBgSize(float offset)
    {
        // The layout rebuild in SetData runs before the name is set, so the widths are read only
        // after the frame ends; the new width is text width plus disIma width plus the offset of
        // 60.
        yield return new WaitForEndOfFrame();
        float totalWidth = itemNameText.rectTransform.sizeDelta.x + disIma.rectTransform.sizeDelta.x + offset;
        gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(totalWidth, gameObject.transform.GetComponent<RectTransform>().sizeDelta.y);
    }

    public HeadChooseCategeryItem()
    {
    }
}
