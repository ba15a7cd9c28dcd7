/*
 * Drives the local-video tab of UserVideoWindow and feeds its MarqueeGroup from a local video
 * list. On entry it subscribes to LocalDataBusiness, asks for the list and registers for the
 * ON_LOCAL_VIDEO_CALLBACK message. The business answers with JSON, which OnGetVideoInfo dispatches
 * as a queued LocalMovieMessage. OnGetVideoInfoMessage parses that message into mLocalVideoList
 * and reloads the group, which then calls GetMarqueeListCount and GetMarqueeItem. Clicks choose a
 * playback mode from the file path and open the theatre; deletes remove the file and request the
 * list again.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using IxvoRa.Class;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class LocalVideoState : IState<UserVideoWindow>,IMarqueeDelegate
{
    
    private const int ITEM_PER_CELL = 10;
    public MarqueeGroup marqueeGroup;
    public UserVideoWindow StateReference { get; set; }

    private LocalDataBusiness mLocalDataBusiness;
    /// <summary>
    /// Null until the first JSON reply arrives; until then GetMarqueeListCount reports zero pages.
    /// </summary>
    private List<LocalVideo> mLocalVideoList;

    /// <summary>
    /// Set only in GetMarqueeListCount, which GetSmallVideoList relies on having run first.
    /// </summary>
    private int totalCount;

    public void OnStateBreathe()
    {
    }

    public void OnStateEnter()
    {
        // ExternalVideoMarqueeGroup also gets this state as its delegate, besides the local group
        // set below.
        StateReference.ExternalVideoMarqueeGroup.SetMarqueeDelegate(this);
        if (mLocalDataBusiness == null)
            mLocalDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        StateReference.PageNumInfo.SetActive(false);
        StateReference.loaclVideoMarqueeGroup.gameObject.SetActive(true);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(true);
        // Subscribed before the request is made; OnStateExit removes both this subscription and
        // the message registration.
        mLocalDataBusiness.OnGetVideoInfo += OnGetVideoInfo;
        marqueeGroup = StateReference.loaclVideoMarqueeGroup;
        marqueeGroup.SetMarqueeDelegate(this);
        GetLocalMovie(true);
        SingletonMono<MessageCenter>.Instance.RegistMessage("ON_LOCAL_VIDEO_CALLBACK",OnGetVideoInfoMessage);
    }
    

    public void OnStateExit()
    {
        StateReference.loaclVideoMarqueeGroup.gameObject.SetActive(false);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(false);
        mLocalDataBusiness.OnGetVideoInfo -= OnGetVideoInfo;
        SingletonMono<MessageCenter>.Instance.UnRegistMessage("ON_LOCAL_VIDEO_CALLBACK", OnGetVideoInfoMessage);
    }

    /// <summary>
    /// 返回界面需要展示的集数
    /// </summary>
    public int GetMarqueeListCount()
    {
        if (mLocalVideoList == null)
        {
            totalCount = 0;
            return totalCount;
        }
        totalCount = mLocalVideoList.Count;
        Debug.Log("Dev data total count" + totalCount);
        // 25 videos give 3 pages; an empty list gives 0.
        return Mathf.CeilToInt(totalCount / (float)ITEM_PER_CELL);
    }

    /// <summary>
    /// 动态加入Item
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        List<LocalVideo> data = GetSmallVideoList(index);
        LocalMovieMarqueeCell localMovieMarqueeCell = group.GetPrefabInstance(this.marqueeGroup.marqueeCellPrefab) as LocalMovieMarqueeCell;
        localMovieMarqueeCell.SetData(data);
        localMovieMarqueeCell.OnItemClick = OnItemClick;
        localMovieMarqueeCell.OnDeleteClick = OnDeleteVideoClick;
        return localMovieMarqueeCell;
    }

    /// <summary>
    /// 获得某一页需要显示的数据
    /// </summary>
    List<LocalVideo> GetSmallVideoList(int index)
    {
        List<LocalVideo> result = new List<LocalVideo>();
        // For page 2 with 25 videos this starts at 20, and the loop breaks after index 24, giving
        // 5 items; a full page gives 10.
        int baseIndex = ITEM_PER_CELL * index;
        for (int i = 0; i < ITEM_PER_CELL; i++)
        {
            if (baseIndex + 1 > this.totalCount)
            {
                break;
            }
            LocalVideo source_data = mLocalVideoList[baseIndex];
            // Copies each entry, so cells get new objects rather than the ones stored in the list.
            result.Add(new LocalVideo(source_data.displayName, source_data.title, source_data.videoPath));
            baseIndex++;
        }
        return result;
    }
    

    private void GetLocalMovie(bool isInternal)
    {
        Debug.Log("Dev GetLocalMovie");
        mLocalDataBusiness.GetLocalVideoList(isInternal);
    }

    private void OnGetVideoInfo(string dataJson)
    {
        Debug.Log("Dev Local Movie Window " + dataJson);
        // The queued dispatch hands the JSON to OnGetVideoInfoMessage through MessageCenter
        // instead of parsing it inside the business callback.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new LocalMovieMessage(dataJson), DispatchMessageType.Queued);
    }

    private void OnGetVideoInfoMessage(AbstractMessage message)
    {
        if (message.messageName == "ON_LOCAL_VIDEO_CALLBACK")
        {
            string json = (message as LocalMovieMessage).json;
           // Replaces the whole list; the reload then recounts and rebuilds every page.
           mLocalVideoList = JsonMapper.ToObject<List<LocalVideo>>(json);
           marqueeGroup.ReloadMarquee();
        }
    }

    private void OnItemClick(LocalVideo data)
    {
        // .vr1 files always play as 8K panorama in left-right 3D, with seek -1.
        if (data.videoPath.EndsWith(".vr1"))
        {
            PlayModeEnum mode = PlayModeEnum._8K_Panorama;
            PlayTypeEnum playType = PlayTypeEnum.ThreeD_LeftRight;
            VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum._8KLocal).SetUrl(data.videoPath).SetSeekTime(-1).SetMode(mode).SetPlayType(playType)
                .Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
        }
        else
        {
            int playTime = -1;
            PlayModeEnum mode = PlayModeEnum.Normal;
            PlayTypeEnum playType = PlayTypeEnum.TwoD;
            // These defaults can be overwritten through the ref arguments; the returned position
            // is scaled by 1000 for the seek time.
            mLocalDataBusiness.SelectLocalVideoFromDatabase(data.videoPath, ref playTime, ref mode, ref playType);
            VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Local).SetUrl(data.videoPath).SetSeekTime(playTime * 1000).SetMode(mode).SetPlayType(playType)
                .Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
        }
    }
    
    private void OnDeleteVideoClick(LocalVideo data)
    {
        if (File.Exists(data.videoPath))
        {
            File.Delete(data.videoPath);
            // The refreshed list comes back through the same JSON callback path, which reloads the
            // group; a missing file causes no refresh.
            GetLocalMovie(true);
        }
    }
}
