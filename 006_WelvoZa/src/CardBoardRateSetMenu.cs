/*
 * Manages a list of buttons, one per available resolution, for choosing playback quality.
 * RefreshRate sorts the media files by RateType from highest to lowest and instantiates buttons
 * until there are at least as many as files, so the pool grows but never shrinks. SetData then
 * binds each button to the file at the same index, hides the extras and marks the one matching the
 * current resolution. A click on an unselected button moves the selection, sends a statistics
 * event and passes the new resolution to OnRateItemCallBack. Init must run first, since it creates
 * the list the other methods use.
 */
using MGPStatistics = SolvaLin.BraraTix;
using SolvaLin;
using LorroLin;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardBoardRateSetMenu : BaseMenu
{
    public GameObject RateItem;
    public RectTransform ParentTransform;
    public List<RateSetItem> rateSetItems;

    public RateSetItem currentItem;

    public Action<ResolutionType> OnRateItemCallBack;

    private List<WelvoZa.MediaFileModel> mediaFiles;

    public override void Init()
    {
        rateSetItems = new List<RateSetItem>();
    }
    /// <summary>
    /// Destroys the game object of every button in the pool.
    /// </summary>
    public override void Release()
    {
        int count = rateSetItems.Count;
        for (int i = 0; i < count; i++)
        {
            Destroy(rateSetItems[i].gameObject);
        }
    }

    /// <summary>
    /// 刷新清晰度数量
    /// </summary>
    public void RefreshRate(WelvoZa.VideoPlayUrlModel VideoUrlInfo)
    {
        // A null model or file list leaves mediaFiles and the pool as they were, so SetData keeps
        // using the previous files.
        if (VideoUrlInfo != null && VideoUrlInfo.MediaFiles != null)
        {
            // Example: rate types 1, 3, 2 become 3, 2, 1, and a pool of two buttons gets one more.
            mediaFiles = VideoUrlInfo.MediaFiles.OrderByDescending(t => t.RateType).ToList();
            if (rateSetItems.Count < mediaFiles.Count)
            {
                int needCount = mediaFiles.Count - rateSetItems.Count;
                for (int i = 0; i < needCount; i++)
                {
                    rateSetItems.Add(InstantiateItem());
                }
            }
        }
    }
    /// <summary>
    /// 设置清晰度显示
    /// </summary>
    public void SetData(ResolutionType currentType)
    {
        // Until RefreshRate has stored files, there is nothing to bind and the buttons are left
        // unchanged.
        if (mediaFiles == null)
        {
            return;
        }
        for (int i = 0; i < rateSetItems.Count; i++)
        {
            // Buttons beyond the file count are hidden rather than destroyed, so they can be
            // reused when more files arrive.
            if (i < mediaFiles.Count)
            {
                var item = rateSetItems[i];
                item.gameObject.SetActive(true);
                item.Value = (ResolutionType)mediaFiles[i].RateType;
                item.Name.text = Helper.GetResolutionName(item.Value);
                if (item.Value == currentType)
                {
                    currentItem = item;
                    item.ChangeSelectState(true);
                }
                else
                {
                    item.ChangeSelectState(false);
                }
                // Listeners are cleared first so repeated SetData calls don't stack handlers; the
                // lambda captures this iteration's item.
                item.button.onClick.RemoveAllListeners();
                item.button.onClick.AddListener(() =>
                {
                    // Clicking the button that is already selected does nothing.
                    if (currentItem != item)
                    {
                        MGPLogger.LogInfo("------rateType------ CardBoardRateSetMenu RefreshRate ");
                        ksLogRateChangeEvent(item.Value.ToString());

                        currentItem?.SetSelectState(false);
                        currentItem = item;
                        currentItem.SetSelectState(true);

                        OnRateItemCallBack?.Invoke(item.Value);
                    }
                });
            }
            else
            {
                rateSetItems[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 生成清晰度按钮
    /// </summary>
    public RateSetItem InstantiateItem()
    {
        // After SetParent, local position and scale are reset, because reparenting keeps the world
        // transform by default.
        GameObject tempObj = Instantiate(RateItem);
        tempObj.SetActive(true);
        tempObj.transform.SetParent(ParentTransform);
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;

        return tempObj.GetComponent<RateSetItem>();
    }

    /// <summary>
    /// 切换清晰度埋点
    /// </summary>
    private void ksLogRateChangeEvent(string rateType)
    {
        MGPStatistics.SendCustomEvent(new VideoRateChangeEvent()
        {
            @params = new VideoRateChangeEvent.EventParams
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId,
                extra = new VideoRateChangeEvent.EventParams.EventExtra()
                {
                    rateType = rateType
                }
            }
        });
    }
}
