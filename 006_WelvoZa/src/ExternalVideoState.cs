/*
 * Lists videos found on the device in a paged marquee and opens the chosen one in the theatre
 * page. On entry it subscribes to the local-data business and asks it for the video list. The JSON
 * that comes back is re-sent through MessageCenter as a queued message, parsed into
 * mLocalVideoList and followed by a marquee reload. GetMarqueeListCount records totalCount, which
 * GetSmallVideoList uses to bound each ten-item page. OnStateExit undoes the subscription and
 * message registration made on entry.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxvoRa.Class;
using DispatchMessageType = IxvoRa.Class.PostMessageType;


public class ExternalVideoState : IState<UserVideoWindow>, IMarqueeDelegate
{

    private const int ITEM_PER_CELL = 10;

    public UserVideoWindow StateReference { get; set; }

    public MarqueeGroup marqueeGroup;

    private LocalDataBusiness mLocalDataBusiness;

    private int totalCount;

    /// <summary>
    /// Null until the first list arrives, and while null the page count is zero.
    /// </summary>
    List<LocalVideo> mLocalVideoList = null;

    public void OnStateBreathe()
    {

    }

    public void OnStateEnter()
    {

        StateReference.ExternalVideoMarqueeGroup.SetMarqueeDelegate(this);
        if (mLocalDataBusiness == null)
        {
            mLocalDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        }
        StateReference.PageNumInfo.SetActive(false);
        StateReference.ExternalVideoMarqueeGroup.gameObject.SetActive(true);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(true);

        mLocalDataBusiness.OnGetVideoInfo += OnGetVideoInfo;


        marqueeGroup = StateReference.ExternalVideoMarqueeGroup;
        marqueeGroup.SetMarqueeDelegate(this);
        GetLocalMovie(false);

        SingletonMono<MessageCenter>.Instance.RegistMessage("ON_LOCAL_VIDEO_CALLBACK", OnGetVideoInfoMessage);
    }

    public void OnStateExit()
    {
        StateReference.ExternalVideoMarqueeGroup.gameObject.SetActive(false);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(false);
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
        Debug.Log($"ZXK data total count{totalCount}");
        return Mathf.CeilToInt(totalCount * 1.0F / ITEM_PER_CELL);
    }


    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        List<LocalVideo> dataList = GetSmallVideoList(index);
        var cell = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as LocalMovieMarqueeCell;
        cell.SetData(dataList);
        cell.OnItemClick = OnItemClick;
        return cell;
    }



    /// <summary>
    /// Copies the slice for one page. With index 2 and 23 videos, it starts at 20, takes 20 to 22,
    /// and stops when start + 1 exceeds totalCount.
    /// </summary>
    private List<LocalVideo> GetSmallVideoList(int index)
    {
        List<LocalVideo> dataList = new List<LocalVideo>();
        int start = ITEM_PER_CELL * index;
        for (int i = 0; i < ITEM_PER_CELL; i++)
        {
            if (start + 1 > totalCount)
            {
                break;
            }

            LocalVideo item = mLocalVideoList[start];
            // Each entry is a new LocalVideo, so cells do not hold the list's own objects.
            dataList.Add(new LocalVideo(item.displayName, item.title, item.videoPath));
            start++;
        }
        return dataList;
    }


    private void GetLocalMovie(bool isInternal)
    {
        Debug.Log("ZXK GetLocalMovie");

        mLocalDataBusiness.GetLocalVideoList(isInternal);
    }

    private void OnGetVideoInfo(string dataJson)
    {
        Debug.Log($"ZXK Local Movie Window {dataJson}");

        // Queued dispatch hands the JSON to OnGetVideoInfoMessage through MessageCenter instead of
        // handling it inside the business callback.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new LocalMovieMessage(dataJson), DispatchMessageType.Queued);
    }

    private void OnGetVideoInfoMessage(AbstractMessage message)
    {
        if (message.messageName == "ON_LOCAL_VIDEO_CALLBACK")
        {
            string json = (message as LocalMovieMessage).json;
            // Replaces the whole list with the parsed JSON and rebuilds the marquee from page 0.
            mLocalVideoList = JsonMapper.ToObject<List<LocalVideo>>(json);
            marqueeGroup.ReloadMarquee(0);
        }
    }

    private void OnItemClick(LocalVideo data)
    {
        // Files ending in .vr1 always play as 8K panorama, 3D left-right, from the 8K local
        // source, with seek time -1 and no database lookup.
        if (data.videoPath.EndsWith(".vr1"))
        {
            PlayModeEnum mode = PlayModeEnum._8K_Panorama;
            PlayTypeEnum playType = PlayTypeEnum.ThreeD_LeftRight;
            VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum._8KLocal).SetUrl(data.videoPath).SetSeekTime(-1).SetMode(mode).SetPlayType(playType).Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
            return;
        }
        int time = -1;
        PlayModeEnum mode2 = PlayModeEnum.Normal;
        PlayTypeEnum playType2 = PlayTypeEnum.TwoD;

        // The database lookup fills time, mode and type by reference. Values it leaves untouched
        // keep the defaults -1, Normal and TwoD, and time is scaled by 1000 for the seek.
        mLocalDataBusiness.SelectLocalVideoFromDatabase(data.videoPath, ref time, ref mode2, ref playType2);

        VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Local).SetUrl(data.videoPath).SetSeekTime(time * 1000).SetMode(mode2).SetPlayType(playType2).Save();
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }


}
