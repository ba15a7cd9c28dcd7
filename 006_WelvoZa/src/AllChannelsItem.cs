/*
 * A channel button that shows textures fetched for its navigation entry and switches which one is
 * visible as it is selected, deselected or hovered. SetData stores the page id that
 * AllChannelsView matches against, requests the three textures and starts in the unselected look.
 * Hovering adds the enter image only while the item is not chosen.
 */
using WelvoZa;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class AllChannelsItem : UI_GroupButtonItem<NavigationBarItem>, IPointerEnterHandler, IPointerExitHandler
{
    [HideInInspector]
    public string pageid;
    public RawImage unfocusImg;
    public RawImage focusImg;
    public RawImage enterImg;

    public override void SetData(NavigationBarItem data)
    {
        base.SetData(data);

        // With null data pageid becomes null as well.
        pageid = data?.pageId;

        // Each callback checks that its image still exists, because the texture can arrive after
        // the item's objects have been destroyed.
        RequestCenter.GetTexture(data?.pics_lowResolutionH, tex => { if (unfocusImg) { unfocusImg.texture = tex; } });
        RequestCenter.GetTexture(data?.pics_lowResolutionV, tex => { if (focusImg) { focusImg.texture = tex; } });
        RequestCenter.GetTexture(data?.pics_highResolutionH, tex => { if (enterImg) { enterImg.texture = tex; } });

        HideHighLightBtn();
    }

    public override void ShowHightLightButton()
    {
        base.ShowHightLightButton();

        enterImg?.gameObject.SetActive(false);
        unfocusImg?.gameObject.SetActive(false);
    }

    public override void HideHighLightBtn()
    {
        base.HideHighLightBtn();
        enterImg?.gameObject.SetActive(false);
        unfocusImg?.gameObject.SetActive(true);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!img_Choosen.activeSelf)
        {
            enterImg?.gameObject.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        enterImg?.gameObject.SetActive(false);
    }

}
