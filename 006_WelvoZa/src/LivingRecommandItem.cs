/*
 * Recommendation tab button labelled with data.tabName. Highlighting shifts the container 30 units
 * right, whitens the label and shows the focus image, and unhighlighting reverses it; the base is
 * skipped, so the Button's interactable state is left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingRecommandItem : UI_GroupButtonItem<LivingRecommendTabData>
{
    public Text name;
    public RectTransform itemContainer;
    public GameObject foucusImg;

    private string displayStr;

    public override void SetData (LivingRecommendTabData livingRecommendTabData)
    {
        base.SetData (livingRecommendTabData);
        displayStr = data.tabName;
        HideHighLightBtn();
    }

    public override void ShowHightLightButton () 
    {
        itemContainer.anchoredPosition3D = new Vector3 (30, 0, 0);       //微微向右偏移
        name.text = "<color=#ffffff>" + displayStr + "</color>";
        foucusImg.SetActive (true);
    }

    public override void HideHighLightBtn () {
        itemContainer.anchoredPosition3D = new Vector3 (0, 0, 0);
        name.text = "<color=#a2b9d2>" + displayStr + "</color>";
        foucusImg.SetActive (false);
    }
}
