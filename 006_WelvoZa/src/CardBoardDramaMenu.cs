/*
 * Shows an episode picker split into groups of 50 episodes, with group tabs and episode buttons
 * each paged through a PageManager. RefreshData builds the groups from the total episode count,
 * finds the group holding the playing episode, and jumps both pagers there. The pagers call
 * RefreshGroupItems and RefreshdramaItems to fill the fixed item slots. Clicking a group reloads
 * the episode pager with that group's numbers, and clicking an episode fetches its content and
 * passes it to OnCardClick. Init must run before RefreshData, because it creates the lists and
 * pagers and binds the arrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

public class CardBoardDramaMenu : BaseMenu
{
    /// <summary>
    /// Episodes per group, so groups cover 1-50, 51-100 and so on.
    /// </summary>
    private int singleGroupNumber = 50;
    /// <summary>
    /// Page size handed to the episode pager.
    /// </summary>
    private int singlePageNumber = 25;

    public Button LeftArrow;
    public Button RightArrow;
    public Button DownArrow;
    public Button UpArrow;

    public List<DramaGroupItem> GroupItems;
    public List<DramaItem> DramaItems;

    public Action<VideoContentDatasInDataModel> OnCardClick;

    private DramaGroupItem currentGroupItem;
    private DramaItem currentDramaItem;

    private DramaGroupData currentGroupData;

    /// <summary>
    /// The 1-based episode number that is playing or was last clicked. It marks which episode
    /// button is selected.
    /// </summary>
    private int currentDramaNumber;

    private PageManager<DramaGroupData> GroupPageManager;
    private PageManager<int> DramaPageManager;

    private List<DramaGroupData> dramaGroupDatas;

    private VideoDetailModel videoDetailModel;


    public override void Init()
    {
        currentGroupData = new DramaGroupData();
        dramaGroupDatas = new List<DramaGroupData>();

        GroupPageManager = new PageManager<DramaGroupData>();
        DramaPageManager = new PageManager<int>();

        GroupPageManager.Refresh = RefreshGroupItems;
        DramaPageManager.Refresh = RefreshdramaItems;

        LeftArrow.onClick.AddListener(OnLeftArrowClick);
        RightArrow.onClick.AddListener(OnRightArrowClick);

        UpArrow.onClick.AddListener(OnUpArrowClick);
        DownArrow.onClick.AddListener(OnDownArrowClick);
    }

    public void RefreshGroupItems()
    {
        currentGroupItem = null;
        int count = GroupItems.Count;
        for (int i = 0; i < count; i++)
        {
            // Maps slot i on the current page to a data index. For example, with 5 slots on page
            // index 2, slot 3 shows data index 13. Slots past the data are hidden and reset.
            int index = i + GroupPageManager.CurrentPageIndex * count;
            if (index < GroupPageManager.TotalDataCount)
            {
                DramaGroupItem item = GroupItems[i];
                item.gameObject.SetActive(true);
                item.Value = GroupPageManager.Datas[index];
                // This is a reference comparison. A tab is selected only if it holds the same
                // DramaGroupData object that RefreshData picked from dramaGroupDatas.
                if (currentGroupData == item.Value)
                {
                    item.SetSelectState(true);

                    currentGroupItem = item;
                }
                else
                {
                    item.SetSelectState(false);
                }
                item.ShowName();
                // Slots are reused across pages, so old listeners are removed before binding the
                // slot's current item.
                item.button.onClick.RemoveAllListeners();
                item.button.onClick.AddListener(() =>
                {
                    OnGroupClick(item);
                });
            }
            else
            {
                GroupItems[i].gameObject.SetActive(false);
                GroupItems[i].Reset();
            }
        }
        LeftArrow.interactable = !GroupPageManager.IsFirstPage;
        RightArrow.interactable = !GroupPageManager.IsLastPage;
    }

    public void RefreshdramaItems()
    {
        int count = DramaItems.Count;
        for (int i = 0; i < count; i++)
        {
            int index = i + DramaPageManager.CurrentPageIndex * count;
            if (index < DramaPageManager.TotalDataCount)
            {
                DramaItem item = DramaItems[i];
                item.gameObject.SetActive(true);
                item.Value = DramaPageManager.Datas[index];
                item.Name.text = item.Value.ToString();
                if (item.Value == currentDramaNumber)
                {
                    currentDramaItem = item;
                    item.SetSelectState(true);
                }
                else
                {
                    item.SetSelectState(false);
                }
                item.button.onClick.RemoveAllListeners();
                item.button.onClick.AddListener(() =>
                {
                    OnDramaClick(item);
                });
            }
            else
            {
                DramaItems[i].gameObject.SetActive(false);
            }            
        }
        UpArrow.interactable = !DramaPageManager.IsFirstPage;
        DownArrow.interactable = !DramaPageManager.IsLastPage;
    }
    public void RefreshData(VideoDetailModel videoContent)
    {
        videoDetailModel = videoContent;
        if (videoContent != null && videoContent.TotalCount > 0)
        {
            gameObject.SetActive(true);
            InitGroupDatas();
            GroupPageManager.Init(dramaGroupDatas, GroupItems.Count);

            currentDramaNumber = videoContent.VideoContontPlayingData.index;
            for (int i = 0; i < dramaGroupDatas.Count; i++)
            {
                if (currentDramaNumber >= dramaGroupDatas[i].Start && currentDramaNumber <= dramaGroupDatas[i].End)
                {
                    currentGroupData = dramaGroupDatas[i];
                    GroupPageManager.Jump(i);
                    break;
                }
            }

            DramaPageManager.Init(currentGroupData.Dramas, singlePageNumber);
            // Jump receives the episode's offset inside its group. For example, episode 73 in
            // group 51-100 gives 22.
            DramaPageManager.Jump(currentDramaNumber - currentGroupData.Start);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void InitGroupDatas()
    {
        // The group count is a ceiling division. For 120 episodes, 120 % 50 = 20, so there are 2 +
        // 1 = 3 groups.
        int tempCount = videoDetailModel.TotalCount % singleGroupNumber;
        int count = videoDetailModel.TotalCount / singleGroupNumber + (tempCount == 0 ? 0 : 1);
        // The group objects are reused when the count matches, and only their ranges are
        // recomputed below.
        if (dramaGroupDatas.Count != count)
        {
            dramaGroupDatas.Clear();
            for (int i = 0; i < count; i++)
            {
                dramaGroupDatas.Add(new DramaGroupData());
            }
        }
        for (int i = 0; i < dramaGroupDatas.Count; i++)
        {
            DramaGroupData temp = dramaGroupDatas[i];          
            temp.Start = i * singleGroupNumber + 1;
            if (i == dramaGroupDatas.Count - 1)
            {
                // The last group takes the remainder, so 120 episodes leave it covering 101-120.
                // An exact multiple of 50 gives it a full 50.
                temp.Count = tempCount > 0 ? tempCount : singleGroupNumber;
            }
            else
            {
                temp.Count = singleGroupNumber;
            }
            temp.End = temp.Start + temp.Count - 1;
            temp.InitDramas();
        }       
    }

    public void OnLeftArrowClick()
    {
        GroupPageManager.BackPage();
    }

    public void OnRightArrowClick()
    {
        GroupPageManager.NextPage();
    }

    public void OnUpArrowClick()
    {
        DramaPageManager.BackPage();
    }

    public void OnDownArrowClick()
    {
        DramaPageManager.NextPage();
    }

    public void OnGroupClick(DramaGroupItem groupItem)
    {
        currentGroupItem?.SetSelectState(false);
        currentGroupItem = groupItem;
        currentGroupItem.SetSelectState(true);
        currentGroupData = currentGroupItem.Value;
        DramaPageManager.Init(currentGroupData.Dramas, singlePageNumber);
        // A newly picked group opens at its first episode.
        DramaPageManager.Jump(0);
    }
    public void OnDramaClick(DramaItem dramaItem)
    {
        // Episode switching is ignored while a trial-video end dialog is showing.
        if(VideoWindowManager.Instance.isTrialVideo() 
            && FindObjectOfType<TryItEndDialog>() != null
            && FindObjectOfType<TryItEndDialog>().gameObject.activeSelf == true)
        {
            return;
        }

        currentDramaItem?.SetSelectState(false);
        currentDramaItem = dramaItem;
        currentDramaNumber = currentDramaItem.Value;
        currentDramaItem.SetSelectState(true);
        
        // Selection and currentDramaNumber change before the fetch. The callback forwards the
        // fetched model and logs an episode-select event with its program ID.
        VideoWindowManager.Instance.GetVideoContentData(dramaItem.Value, (model) => {
            // 回调
            OnCardClick?.Invoke(model);

            //打点 clk_select_episode
            ksLogSelectEpisodeEvent(model.PID);
        });
    }

    private void ksLogSelectEpisodeEvent(string programID)
    {
        // No event is sent when the program ID is null or empty.
        if (string.IsNullOrEmpty(programID))
        {
            //不打
        }
        else
        {
            SolvaLin.BraraTix.SendCustomEvent(new SolvaLin.SelectEpisodeEvent
            {
                @params = new SolvaLin.SelectEpisodeEvent.EventParams()
                {
                    location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                    programId = programID
                }
            });
        }
    }

    public void SetActiveState()
    {
        // Uses the last model passed to RefreshData; before any such call, the menu is hidden.
        if (videoDetailModel != null && videoDetailModel.TotalCount > 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    public override void Release()
    {
        // After Release the lists and pagers are null, so Init must run again before RefreshData
        // or any page refresh.
        currentGroupData = null;
        dramaGroupDatas = null;

        GroupPageManager = null;
        DramaPageManager = null;

        LeftArrow.onClick.RemoveListener(OnLeftArrowClick);
        RightArrow.onClick.RemoveListener(OnRightArrowClick);

        UpArrow.onClick.RemoveListener(OnUpArrowClick);
        DownArrow.onClick.RemoveListener(OnDownArrowClick);
    }
}

/// <summary>
/// One group's episode range. Start and End are inclusive 1-based numbers, and InitGroupDatas sets
/// Count = End - Start + 1.
/// </summary>
public class DramaGroupData
{
    public int Start;
    public int End;
    public int Count;

    /// <summary>
    /// 该分集的视频数据
    /// </summary>
    public List<int> Dramas;
    public DramaGroupData()
    {
        Dramas = new List<int>();
    }

    /// <summary>
    /// Fills Dramas with Start through Start+Count-1, reusing the list in place when its length
    /// already equals Count. Set Start and Count before calling.
    /// </summary>
    public void InitDramas()
    {
        if (Dramas.Count != Count)
        {
            Dramas.Clear();
            for (int i = 0; i < Count; i++)
            {
                Dramas.Add(Start + i);
            }
            return;
        }

        for (int i = 0; i < Dramas.Count; i++)
        {
            Dramas[i] = Start + i;
        }
    }
}
