/*
 * A drop-down panel that lists every channel and is opened and closed from a channel button.
 * RefreshData rebuilds the AllChannelsGroup from the navigation data and highlights a default
 * entry. Clicking an entry reports its page id through changeNavBarState, and OnNavigationBarClick
 * then highlights only the items whose page id matches. OnEnter and OnExit show or hide the
 * backdrop, the list and the trigger image together and swap the button sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

public class AllChannelsView : BaseView
{
    public Button ChannelBtn;
    public GameObject bgImg;
    public GameObject ChannelListGround;
    public AllChannelsGroup AllChannelsGroup;
    public Action<string, bool> changeNavBarState;
    public Sprite[] ChannelBtnSprites;
    public GameObject offsetTriggerImage;

    public override void OnCreate()
    {
        Init();
    }

    private void Init()
    {
        if (ChannelListGround.activeSelf)
        {
            ChannelListGround.SetActive(false);
        }
    }

    private void ShowDefautItem()
    {
        var items = AllChannelsGroup.groupBtns;
        // Only the fourth item (index 3) gets the default highlight, and only when there are at
        // least four items. With fewer items, nothing is highlighted.
        if (items.Length > 3)
        {
            items[3].ShowHightLightButton();
        }
    }

    public void OnNavigationBarClick(string m_pageId, bool ReceiveMessage)
    {
        var items = AllChannelsGroup.groupBtns;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].pageid == m_pageId)
            {
                items[i].ShowHightLightButton();
            }
            else
            {
                items[i].HideHighLightBtn();
            }
        }

    }

    public void ChannelBtnClick()
    {
        // Moving the view to the last sibling makes it render above the other children of its
        // parent, so the opened list is not covered.
        if (this.transform.parent.childCount > this.transform.GetSiblingIndex())
        {
            this.transform.SetAsLastSibling();
        }
        ChannelListGround.SetActive(!ChannelListGround.activeSelf);
    }

    public void SetData(NavigationBarDataModel data)
    {
        RefreshData(data);

    }

    public void RefreshData(NavigationBarDataModel data)
    {
        AllChannelsGroup.ClearGroup();
        AllChannelsGroup.InitGroup(data?.data, RefreshChannelsItem);
        ShowDefautItem();
    }

    //点击更新    
    private void RefreshChannelsItem(NavigationBarItem data)
    {
        // changeNavBarState must be assigned before any item is clicked, because Invoke is called
        // on it directly.
        changeNavBarState.Invoke(data.pageId, true);
    }

    public override void OnRelease()
    {

    }

    public void OnEnter()
    {
        //置顶
        if (this.transform.parent.childCount > this.transform.GetSiblingIndex())
        {
            this.transform.SetAsLastSibling();
        }

        bgImg.SetActive(true);
        offsetTriggerImage.SetActive(true);
        ChannelListGround.SetActive(true);
        // Index 1 is the open-state sprite and index 0, set in OnExit, is the closed one, so the
        // array needs at least two entries.
        ChannelBtn.image.sprite = ChannelBtnSprites[1];
    }

    public void OnExit()
    {
        if (bgImg)
            bgImg.SetActive(false);
        if (ChannelListGround)
            ChannelListGround.SetActive(false);
        if (offsetTriggerImage)
            offsetTriggerImage.SetActive(false);
        if (ChannelBtn)
            ChannelBtn.image.sprite = ChannelBtnSprites[0];
    }
}
