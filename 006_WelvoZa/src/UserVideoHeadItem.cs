/*
 * Header tab that turns a UserVideoType into a fixed Chinese label and recolours it for each
 * state, keeping img_Choosen hidden and leaving the Button's interactable state untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserVideoHeadItem : UI_GroupButtonItem<UserVideoType>
{
    public Text itemNameText;

    private string itemName;

    public override void SetData(UserVideoType data)
    {
        base.SetData(data);
        // Only three values are mapped; any other value leaves itemName as it was, which is null
        // on a fresh item.
        switch(data) {
            case UserVideoType.DownLoadVideo:
                itemName = "我的下载";
                break;
            case UserVideoType.LocalVideo:
                itemName = "本地视频";
                break;
            case UserVideoType.OtherDeviceVideo:
                itemName = "外接设备";
                break;
        }
            itemNameText.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        HideHighLightBtn();
    }
    
    public override void ShowHightLightButton() {
        itemNameText.text = "<color=#00ACFB>" + itemName + "</color>";
        img_Choosen.gameObject.SetActive(false);
    }

    public override void HideHighLightBtn () {
        itemNameText.text = "<color=#FFFFFF>" + itemName + "</color>";
        img_Choosen.gameObject.SetActive(false);
    }
}
