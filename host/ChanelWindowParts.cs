// The start example (Unity's part): the channel window prefab's channel list, pop-up and share mask
// content and its mascot's clips, and the special-subject window's and its two-by-two block's prefab
// content that the blank placeholders lack.
using UnityEngine;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>The channel list is the window's own (the menu's entry opens it): a scroll view whose
    /// content is a grid, with a vertical scrollbar, and a row cell of two items (the pressed-look name
    /// hidden). The pop-up's image and buttons stand under the pop-up; the share mask is a button.</summary>
    private static void ChanelWindowParts(ChanelWindow window, RaldavioButtonPanel menu)
    {
        JumpChanelWindow list = window.jumpChanelWindow;
        Object.DestroyImmediate(menu.JumpChanelWindow, true);
        menu.JumpChanelWindow = list.gameObject;
        list.scroller.content = new GameObject("Content", typeof(RectTransform), typeof(GridLayoutGroup)).GetComponent<RectTransform>();
        list.scroller.content.SetParent(list.scroller.transform, false);
        list.scroller.verticalScrollbar = new GameObject("Scrollbar", typeof(RectTransform), typeof(Image), typeof(Scrollbar)).GetComponent<Scrollbar>();
        list.scroller.verticalScrollbar.transform.SetParent(list.scroller.transform, false);
        list.scroller.verticalScrollbar.targetGraphic = list.scroller.verticalScrollbar.GetComponent<Image>();
        Object.DestroyImmediate(list.jumpChanelWindowCell.gameObject, true);
        list.jumpChanelWindowCell = Resources.Load<JumpChanelWindowCell>("JumpChanelWindowCell");
        for (int i = 0; i < 2; i++)
        {
            JumpChanelWindowItem item = Object.Instantiate(Resources.Load<JumpChanelWindowItem>("JumpChanelWindowItem"), list.jumpChanelWindowCell.transform);
            item.ButtonNameSelected.gameObject.SetActive(false);
            list.jumpChanelWindowCell.jumpChanelWindowItems.Add(item);
        }
        foreach (Component part in new Component[] { window.popChanelItemImg, window.popChanelItemBtn, window.closePopChanelWindowButton })
            part.transform.SetParent(window.popChanelWindow.transform, false);
        window.Share_Mask.gameObject.AddComponent<Button>();
    }

    /// <summary>The special-subject window: its no-network notice is a hint box with a button, its
    /// scroller is masked; the two-by-two block holds a title and four cards, and its height is laid out.</summary>
    private static void SpecialSubjectPrefab()
    {
        SpecialSubjectWindow window = Resources.Load<SpecialSubjectWindow>("Window/SpecialSubjectWindow");
        window.NoNet.AddComponent<BoxHint>().button = window.NoNet.AddComponent<Button>();
        window.Scroller.gameObject.AddComponent<Mask>();
        StylesItem block = Resources.Load<StylesItem>(GlobalDefine.StyleCompPath + "TwoMultiTwoH");
        block.gameObject.AddComponent<LayoutElement>();
        for (int i = 0; i < 4; i++) block.items.Add(Object.Instantiate(Resources.Load<StylesSubItem>("StylesSubItem"), block.transform));
    }
}

/// <summary>The mascot's clips on its animator: when the animator's jumpOut flag changes, the jump-out clip's
/// events (start, over) or the jump-back clip's (over) reach its event receiver, as a pair in one frame.</summary>
public class MascotClips : MonoBehaviour
{
    public raldavioEvent events;
    private bool jumpOut;

    private void Update()
    {
        if (jumpOut == (jumpOut = GetComponent<Animator>().GetBool("jumpOut"))) return;
        if (jumpOut) { events.TiaochulaiStartEvent(); events.TiaochulaiOverEvent(); }
        else events.TiaochuquOverEvent();
    }
}
