/*
 * Menu button that adds to the base highlight by hiding its unfocused image and name while
 * selected, and showing them again when unhighlighted.
 */
using UnityEngine;

public class DownMenuItem : UI_GroupButtonItem<PageID>
{
    public GameObject unfocusImg;
    public GameObject unfocusItemName;

    public override void ShowHightLightButton()
    {
        base.ShowHightLightButton();
        unfocusImg.gameObject.SetActive(false);
        unfocusItemName.gameObject.SetActive(false);
    }

    public override void HideHighLightBtn()
    {
        base.HideHighLightBtn();
        unfocusImg.gameObject.SetActive(true);
        unfocusItemName.gameObject.SetActive(true);
    }
}
