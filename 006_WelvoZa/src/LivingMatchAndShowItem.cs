/*
 * Button whose string data is itself the label. Highlighting shifts the container 30 units right,
 * whitens the label and shows the focus image; unhighlighting resets the position, restores the
 * #a2b9d2 colour and hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingMatchAndShowItem : UI_GroupButtonItem<string>
{
    public Text name;
    public RectTransform itemContainer;
    public GameObject foucusImg;

    private string displayStr;

    public override void SetData (string name)
    {
        base.SetData (name);
        displayStr = data;
        HideHighLightBtn ();
    }

    public override void ShowHightLightButton () {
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
