/*
 * Navigation item that shows its name inside a rich-text colour tag and shifts itself along z when
 * selected or deselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavBar15Item : CompMarqueeItem<ContentData> {
    public Text liveName;
    public GameObject foucusImg;

    /// <summary>
    /// Rebinding an item that reports selected calls Deselect and returns without setting the text
    /// here. Otherwise it uses the normal colour and hides the focus image.
    /// </summary>
    public override void SetData(ContentData data) {
        Data = data;
        if (IsSelected()) {
            Deselect();
            return;
        }

        liveName.text = "<color=#a2b9d2>" + Data?.name + "</color>";
        foucusImg.SetActive(false);
    }

    protected override void OnDeseleted() {
        var rectTrans = transform.GetComponent<RectTransform>();
        var size = rectTrans.sizeDelta;
        // Moves back 30 units along z, relative to the current position rather than to a fixed
        // value, so each call must pair with the +30 in OnSeleted. sizeDelta is saved and written
        // back unchanged.
        rectTrans.anchoredPosition3D = rectTrans.anchoredPosition3D - Vector3.forward * 30;
        rectTrans.sizeDelta = size;
        liveName.text = "<color=#a2b9d2>" + Data?.name + "</color>";
        foucusImg.SetActive(false);
    }

    protected override void OnSeleted() {
        var rectTrans = transform.GetComponent<RectTransform>();
        var size = rectTrans.sizeDelta;
        // Moves forward 30 units from the current z position and switches to the selected colour
        // and the visible focus image.
        rectTrans.anchoredPosition3D = rectTrans.anchoredPosition3D + Vector3.forward * 30;
        rectTrans.sizeDelta = size;
        liveName.text = "<color=#ffffff>" + Data?.name + "</color>";
        foucusImg.SetActive(true);
    }
}
