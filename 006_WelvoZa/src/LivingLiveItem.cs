/*
 * Live channel button: SetData caches data.name and starts unhighlighted. Highlighting moves the
 * container 30 units right, whitens the name and shows the focus image, and unhighlighting undoes
 * all three. The base is not called, so the Button stays interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingLiveItem : UI_GroupButtonItem<TVStationLiveData>
{
    public Text liveName;
    public RectTransform itemContainer;
    public GameObject foucusImg;

    private string displayStr;
    
    public override void SetData (TVStationLiveData tvStationLiveData)
    {
        base.SetData (tvStationLiveData);
        displayStr = data.name;
        HideHighLightBtn();
    }

    public override void ShowHightLightButton(){
        itemContainer.anchoredPosition3D = new Vector3 (30, 0, 0);       //微微向右偏移
        liveName.text = "<color=#ffffff>" + displayStr + "</color>";
        foucusImg.SetActive(true);
    }

    public override void HideHighLightBtn(){
        itemContainer.anchoredPosition3D = new Vector3 (0, 0, 0);
        liveName.text = "<color=#a2b9d2>" + displayStr + "</color>";
        foucusImg.SetActive(false);
    }
}
