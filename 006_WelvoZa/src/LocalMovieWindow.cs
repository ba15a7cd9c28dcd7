/*
 * Lists local videos as a paged marquee with twelve videos per page, and a tab group switches
 * between internal and external storage. A tab click clears the marquee and asks the data layer
 * for that storage's list. The reply arrives through OnGetVideoInfo and is re-posted as a queued
 * ON_LOCAL_VIDEO_CALLBACK message. OnGetVideoInfoMessage then parses it and reloads the marquee.
 * Clicking a tile chooses play settings and opens the theatre page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxvoRa.Class;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class LocalMovieWindow : WindowBase,IMarqueeDelegate
{
    private const int ITEM_PER_CELL = 12;
    public MarqueeGroup marqueeGroup;
    public LocalMovieGroup localMovieGroup;

    private LocalDataBusiness mLocalDataBusiness;

    private List<LocalVideo> mLocalVideoList;
    private int totalCount;

    private List<LocalMovieType> typeList = new List<LocalMovieType>()
    {
        LocalMovieType.@internal,
        LocalMovieType.external
    };

    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        if (mLocalDataBusiness == null)
        {
            mLocalDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);

        }
        mLocalDataBusiness.OnGetVideoInfo += OnGetVideoInfo;
        marqueeGroup.SetMarqueeDelegate(this);
        localMovieGroup.Init(typeList, OnGroupClick);
        localMovieGroup.SelectDefaultButton(0);
        SingletonMono<MessageCenter>.Instance.RegistMessage("ON_LOCAL_VIDEO_CALLBACK", OnGetVideoInfoMessage);
    }
    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        localMovieGroup.Release();
        mLocalDataBusiness.OnGetVideoInfo -= OnGetVideoInfo;
        SingletonMono<MessageCenter>.Instance.UnRegistMessage("ON_LOCAL_VIDEO_CALLBACK", OnGetVideoInfoMessage);
    }

    public int GetMarqueeListCount()
    {
        if (mLocalVideoList == null)
        {
            totalCount = 0;
            return totalCount;
        }
        totalCount = mLocalVideoList.Count;

        Debug.Log("VXN data total count" + totalCount);
        // Caches the count for GetSmallVideoList. Example: 25 videos gives CeilToInt(25/12) = 3
        // pages.
        return Mathf.CeilToInt(totalCount * 1f / ITEM_PER_CELL);
    }

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        List<LocalVideo> localVideoList = GetSmallVideoList(index);
        LocalMovieMarqueeCell cell = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as LocalMovieMarqueeCell;
        cell.SetData(localVideoList);
        cell.OnItemClick = OnItemClick;
        return cell;
    }

    /// <summary>
    /// Copies at most twelve videos starting at index*12, cut off at totalCount. With 25 videos,
    /// page 2 holds only index 24.
    /// </summary>
    private List<LocalVideo> GetSmallVideoList(int index)
    {
        List<LocalVideo> dataList = new List<LocalVideo>();
        int count = ITEM_PER_CELL * index;
        for (int i = 0; i < ITEM_PER_CELL; i++)
        {
            if (count + 1 > totalCount)
            {
                break;
            }

            LocalVideo video = mLocalVideoList[count];
            dataList.Add(new LocalVideo(video.displayName, video.title, video.videoPath));
            count++;
        }
        return dataList;
    }

    void GetLocalMovie(bool isInternal)
    {
        Debug.Log("VXN GetLocalMovie");
        mLocalDataBusiness.GetLocalVideoList(isInternal);
    }

    void OnGetVideoInfo(string dataJson)
    {
        Debug.Log("VXN Local Movie Window " + dataJson);
        // The reply is posted as a queued message instead of being handled here, so parsing and
        // reload run when the message center processes its queue.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new LocalMovieMessage(dataJson), DispatchMessageType.Queued);

    }

    void OnGetVideoInfoMessage(AbstractMessage message)
    {
        if (message.messageName == "ON_LOCAL_VIDEO_CALLBACK")
        {
            string dataJson = (message as LocalMovieMessage).json;
            // Replaces the whole list before reloading from page 0.
            mLocalVideoList = LitJson.JsonMapper.ToObject<List<LocalVideo>>(dataJson);
            marqueeGroup.ReloadMarquee(0);
        }
    }

    /// <summary>
    /// Clearing before the request keeps the previous tab's pages from showing while the new list
    /// loads.
    /// </summary>
    private void OnGroupClick(LocalMovieType localMovieType)
    {
        Debug.Log("VXN on group click");
        marqueeGroup.ClearMarquee();
        mLocalDataBusiness.GetLocalVideoList(localMovieType == LocalMovieType.@internal);
    }

    private void OnItemClick(LocalVideo data)
    {
        PlayModeEnum mode = PlayModeEnum.Normal;
        PlayTypeEnum type = PlayTypeEnum.TwoD;
        // A .vr1 path always plays as 8K panorama in left-right 3D from seek -1, with no database
        // lookup.
        if (data.videoPath.EndsWith(".vr1"))
        {
            mode = PlayModeEnum._8K_Panorama;
            type = PlayTypeEnum.ThreeD_LeftRight;
            VideoSourceAdapter.Create()
            .SetSourceEnum(PlaySourceEnum._8KLocal)
            .SetUrl(data.videoPath)
            .SetSeekTime(-1)
            .SetMode(mode)
            .SetPlayType(type)
            .Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
            return;
        }

        // dur, mode and type start as -1, Normal and TwoD, and the database lookup may overwrite
        // them. The seek time is dur times 1000, so a stored 90 becomes 90000. If nothing is
        // stored, dur stays -1 and the seek is -1000.
        int dur = -1;
        mLocalDataBusiness.SelectLocalVideoFromDatabase(data.videoPath, ref dur, ref mode, ref type);

        VideoSourceAdapter.Create()
        .SetSourceEnum(PlaySourceEnum.Local)
        .SetUrl(data.videoPath)
        .SetSeekTime(dur * 1000)
        .SetMode(mode)
        .SetPlayType(type)
        .Save();
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }
}
