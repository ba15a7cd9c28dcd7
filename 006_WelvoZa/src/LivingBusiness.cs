/*
 * Fetches live-broadcast data for the UI and hands each result to the caller's callback: the live
 * page's two lists, matches, programme info, recommendations, TV categories, channels and
 * programme lists. The live page structure is cached in livingPage and fetched on first use, after
 * which its components are picked by their flat position across groups. Server recommendation
 * entries are mapped into typed lists, and the latest recommendation container and programme list
 * are kept for other code to read. Failures are logged; some calls report them through a failed
 * action or a null result, while the rest leave the callback uncalled.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using WelvoZa;
using ZalteRia;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;
using LivingShowPostData = LivingNoticePostData;

/// <summary>
/// 直播业务: 直播页(节目预约、LIVE现场)、赛事、电视台频道与节目单、直播推荐的请求，以及直播时段的判断
/// </summary>
public class LivingBusiness : BusinessBase
{
    /// <summary>
    /// 当前所在的电视台分类名称(直播频道切换页用它标记选中的分类)
    /// </summary>
    public string livingLiveName;

    /// <summary>
    /// 最近一次获取到的节目单
    /// </summary>
    public List<TVStationProgramData> LastGetProgramListData { get; set; }

    /// <summary>
    /// 最近一次获取到的直播推荐数据(相关推荐、更多视角、解说)
    /// </summary>
    public LivingRecommendContainerData CurrentLivingRecommendContainerData { get; private set; }

    /// <summary>
    /// 直播页的结构: 第一个组件是节目预约，第二个组件是 LIVE现场
    /// </summary>
    private PageModel livingPage;

    /// <summary>
    /// Positions counted by GetLivingComponent across all groups' components, not indexes within
    /// one group.
    /// </summary>
    private const int NoticeComponentIndex = 0;
    private const int ShowComponentIndex = 1;

    /// <summary>
    /// Only runs the base setup; livingPage stays null until the first list request fetches it.
    /// </summary>
    public override void Init()
    {
        base.Init();
    }

    #region 直播页

    /// <summary>
    /// 获取直播页的结构，完成后回调(失败时不回调)
    /// </summary>
    public void GetLivingPageData(Action callback)
    {
        // Caching the page before invoking callback lets the retry in GetLivingComponentData find
        // it; on failure livingPage keeps its previous value.
        LauncherRequest.GetLivingPageData(GlobalConstant.LivingID, page =>
        {
            livingPage = page;
            callback?.Invoke();
        }, error =>
        {
            Debug.LogError("GetLivingPageData failed: " + error?.Message);
        });
    }

    /// <summary>
    /// 节目预约列表
    /// </summary>
    public void GetLivingNoticeData(Action<List<LivingNoticePostData>> callback)
    {
        GetLivingComponentData(NoticeComponentIndex, callback);
    }

    /// <summary>
    /// LIVE现场列表
    /// </summary>
    public void GetLivingShowData(Action<List<LivingShowPostData>> callback)
    {
        GetLivingComponentData(ShowComponentIndex, callback);
    }

    /// <summary>
    /// The page structure is fetched first when it is not there yet; a page without that component
    /// answers with an empty list.
    /// </summary>
    private void GetLivingComponentData(int componentIndex, Action<List<LivingNoticePostData>> callback)
    {
        if (livingPage == null)
        {
            // Fetches the structure, then runs this call again with the same index and callback;
            // if the fetch fails, callback is never invoked.
            GetLivingPageData(() => GetLivingComponentData(componentIndex, callback));
            return;
        }

        // A null result covers a missing group list, an index past the last component, or a null
        // entry at that index.
        ComponentModel component = GetLivingComponent(componentIndex);
        if (component == null)
        {
            callback?.Invoke(new List<LivingNoticePostData>());
            return;
        }

        // On a request failure the error is only logged and callback is not invoked, so waiting
        // callers, such as the hot recommend cards, stay as they were.
        LauncherRequest.GetLivingShowData(component, list => { callback?.Invoke(list); }, error =>
        {
            Debug.LogError("GetLivingComponentData failed: " + error?.Message);
        });
    }

    private ComponentModel GetLivingComponent(int componentIndex)
    {
        // groups is used when present, otherwise data.
        List<GroupModel> groups = livingPage.groups ?? livingPage.data;
        if (groups == null)
        {
            return null;
        }

        int index = 0;
        // Example: groups [A with one component, B with two] give A's component index 0 and B's
        // indexes 1 and 2; a group with null components is skipped and counts nothing, while a
        // null entry inside a list still takes an index.
        foreach (GroupModel group in groups)
        {
            if (group?.components == null)
            {
                continue;
            }

            foreach (ComponentModel component in group.components)
            {
                if (index == componentIndex)
                {
                    return component;
                }

                index++;
            }
        }

        return null;
    }

    #endregion

    #region 赛事

    /// <summary>
    /// 直击赛场: 赛事列表
    /// </summary>
    public void GetMatchListData(Action<List<MgdbIdInfo>> callback)
    {
        // The request carries no fields; the JSON reply is parsed with LitJson.
        HTTPController.Instance.GetMatchListData(new LivingMatchRequest(), json =>
        {
            LivingMatchResponse response = JsonMapper.ToObject<LivingMatchResponse>(json);
            // A reply that parses to null or lacks the list yields an empty list, so callers never
            // get null on success.
            callback?.Invoke(response?.livingMatchDataList ?? new List<MgdbIdInfo>());
        }, error =>
        {
            // Failures are only logged; callback is not invoked.
            Debug.LogError("GetMatchListData failed: " + error);
        });
    }

    /// <summary>
    /// 根据 mgdbId 获取赛事/节目信息
    /// </summary>
    public void GetMgdbIdInfoData(string mgdbId, Action<MgdbIdInfo> callback)
    {
        MgdbIdInfoRequest request = new MgdbIdInfoRequest();
        request.mgdbId = mgdbId;
        request.appVersion = GlobalConstant.APP_VERSION_CODE;
        HTTPController.Instance.GetMgdbIdInfoData(request, json =>
        {
            // The parsed object is passed straight on; on failure callback is never invoked.
            callback?.Invoke(JsonMapper.ToObject<MgdbIdInfo>(json));
        }, error =>
        {
            Debug.LogError("GetMgdbIdInfoData failed: " + mgdbId + " " + error);
        });
    }

    /// <summary>
    /// 根据挂件 id 获取节目信息；失败时调用 failed
    /// </summary>
    public void GetMgdbIdInfoData(string pendantId, Action<PendantProgramModel> success, Action failed = null)
    {
        // success goes to LauncherRequest unwrapped, so it receives whatever that layer parsed.
        LauncherRequest.GetMgdbIdInfoData(pendantId, success, error =>
        {
            Debug.LogError("GetMgdbIdInfoData failed: " + pendantId + " " + error?.Message);
            failed?.Invoke();
        });
    }

    #endregion

    #region 直播推荐

    /// <summary>
    /// 直播推荐(相关推荐、专家讲解、解说)，按节目结束时间判断直播中或已结束
    /// </summary>
    public void GetLivingRecommendData(Action<LivingRecommendContainerData> callback, string mgdbId, DateTime endTime)
    {
        // With DateTime.MinValue as the start, now is never before startTime, so perid is only "2"
        // or "3" here.
        LivingRecommendRequest request = CreateLivingRecommendRequest(mgdbId, DateTime.MinValue, endTime);
        HTTPController.Instance.GetLivingRecommendData(request, json =>
        {
            LivingRecommendResponse response = JsonMapper.ToObject<LivingRecommendResponse>(json);
            LivingRecommendContainerData containerData = new LivingRecommendContainerData();
            if (response != null)
            {
                containerData.livingRecommendDataList = ToRecommendDataList<LivingRecommendData>(response.recommendList);
                containerData.livingExplanationDataList = ToRecommendDataList<LivingExplanationData>(response.explanationList);
                containerData.livingCommentaryDataList = ToRecommendDataList<LivingCommentaryData>(response.commentaryList);
                // Index i matches because ToRecommendDataList makes one entry per server entry,
                // null ones included; a null server entry or image leaves commentaryImg null.
                if (containerData.livingCommentaryDataList != null)
                {
                    for (int i = 0; i < containerData.livingCommentaryDataList.Count; i++)
                    {
                        containerData.livingCommentaryDataList[i].commentaryImg = response.commentaryList[i]?.img?.lowResolutionH;
                    }
                }
            }

            // Stored before the callback runs, so listeners read the same object; a null response
            // still stores a container whose lists are all null.
            CurrentLivingRecommendContainerData = containerData;
            callback?.Invoke(containerData);
        }, error =>
        {
            Debug.LogError("GetLivingRecommendData failed: " + error);
        });
    }

    /// <summary>
    /// 直播间更多视角(专家讲解直播、精彩回看、解说)，按节目开始、结束时间判断所处时段；失败时回调 null
    /// </summary>
    public void GetLivingRecommendData(Action<LivingRecommendModel> callback, string mgdbId, DateTime startTime, DateTime endTime)
    {
        LivingRecommendRequest request = CreateLivingRecommendRequest(mgdbId, startTime, endTime);
        // Unlike the three-argument overload, this leaves CurrentLivingRecommendContainerData
        // untouched and reports failure by calling back with null.
        LauncherRequest.GetLivingRecommendData(request, model => { callback?.Invoke(model); }, error =>
        {
            Debug.LogError("GetLivingRecommendData failed: " + error?.Message);
            callback?.Invoke(null);
        });
    }

    /// <summary>
    /// perid is the period of the programme: "1" not started, "2" live, "3" over. A start time of
    /// DateTime.MinValue means only the end is known.
    /// </summary>
    private LivingRecommendRequest CreateLivingRecommendRequest(string mgdbId, DateTime startTime, DateTime endTime)
    {
        // DateTime comparison ignores Kind, so startTime and endTime are compared as clock times
        // against the local DateTime.Now.
        DateTime now = DateTime.Now;
        string perid;
        // Both ends are inclusive: with start 20:00 and end 22:00, now at 20:00 or 22:00 gives
        // "2", and 22:00:01 gives "3".
        if (now < startTime)
        {
            perid = "1";
        }
        else if (now <= endTime)
        {
            perid = "2";
        }
        else
        {
            perid = "3";
        }

        LivingRecommendRequest request = new LivingRecommendRequest();
        request.mgdbId = mgdbId;
        request.perid = perid;
        request.appVersion = GlobalConstant.APP_VERSION_CODE;
        return request;
    }

    /// <summary>
    /// Server entries come as MgdbIdInfo; the lists keep the server order. A missing list stays
    /// null, so the page shows no tab for it.
    /// </summary>
    private static List<T> ToRecommendDataList<T>(List<MgdbIdInfo> infos) where T : LivingRecommendData, new()
    {
        if (infos == null)
        {
            return null;
        }

        List<T> list = new List<T>();
        foreach (MgdbIdInfo info in infos)
        {
            // A null server entry still adds a default T, keeping positions aligned with the
            // server list for the commentary image copy.
            T data = new T();
            if (info != null)
            {
                data.name = info.title;
                data.subTitle = info.viceTitle;
                data.pID = info.pId;
                data.mgdbId = info.mgdbId;
                data.h5pic = info.img;
                data.startTime = info.startTime;
                data.endTime = info.endTime;
            }
            list.Add(data);
        }

        return list;
    }

    #endregion

    #region 电视台

    /// <summary>
    /// 电视台频道: 不传分类时取默认分类。回调参数为当前分类 vomsId、分类列表、频道列表
    /// </summary>
    public void GetChannelListData(Action<string, List<TVStationLiveData>, List<TVStationChannelData>> callback, TVStationLiveData liveData)
    {
        // A null request object is passed when no category is given.
        TVStationChannelRequest request = null;
        if (liveData != null)
        {
            request = new TVStationChannelRequest();
            request.vomsId = liveData.vomsID;
        }

        HTTPController.Instance.GetTVChannelData(request, json =>
        {
            TVStationChannelResponse response = JsonMapper.ToObject<TVStationChannelResponse>(json);
            // A reply that parses to null yields a null current vomsId and empty lists; missing
            // lists in a parsed reply also become empty.
            if (response == null)
            {
                callback?.Invoke(null, new List<TVStationLiveData>(), new List<TVStationChannelData>());
                return;
            }

            callback?.Invoke(response.nowVomsId, response.liveList ?? new List<TVStationLiveData>(),
                response.dataList ?? new List<TVStationChannelData>());
        }, error =>
        {
            // Only logged; callback is not invoked.
            Debug.LogError("GetChannelListData failed: " + error);
        });
    }

    /// <summary>
    /// 当前播放频道在某一天的节目单；请求失败时调用 failed
    /// </summary>
    public void GetProgramListData(Action<List<TVStationProgramData>> callback, DateTime date, Action<string> failed = null)
    {
        TVStationProgramListRequest request = new TVStationProgramListRequest();
        // The channel is the current video's contId, or null when there is no current video.
        request.pID = VideoSourceAdapter.currentVideo?.contId;
        request.date = date;
        HTTPController.Instance.GetProgramListData(request, json =>
        {
            TVStationProgramListResponse response = JsonMapper.ToObject<TVStationProgramListResponse>(json);
            // Stored before the callback, so LastGetProgramListData matches what the caller got;
            // it is never null after a success, while a failure leaves the previous list.
            LastGetProgramListData = response?.content ?? new List<TVStationProgramData>();
            callback?.Invoke(LastGetProgramListData);
        }, error =>
        {
            Debug.LogError("GetProgramListData failed: " + error);
            failed?.Invoke(error);
        });
    }

    /// <summary>
    /// 批量获取频道的当前与下一个节目；ids 用英文逗号分隔
    /// </summary>
    public void GetNowPlayingBills(string ids, Action<List<NowNextPlayingBillModel>> success, Action<RestException> failed)
    {
        // Passed straight through; both callbacks belong to the caller.
        LauncherRequest.GetNowNextPlayingBills(ids, success, failed);
    }

    /// <summary>
    /// 今天以前的节目单(回看)需要登录
    /// </summary>
    public bool CheckDataNeedVip(DateTime date)
    {
        // Only the date part counts: yesterday at 23:59 gives true, today at 00:00 gives false,
        // and any future day gives false.
        return date.Date < DateTime.Today;
    }

    #endregion

    #region 直播时段

    /// <summary>
    /// 当前时间(毫秒)在开始与结束时间之间(含两端)即为直播中
    /// </summary>
    public bool CheckIsLiving(long startTime, long endTime)
    {
        // Both ends are inclusive: start 1000, end 2000 and now 2000 give true; now 2001 gives
        // false.
        long now = CommonUtils.GetTimeStampMiliseconds();
        return now >= startTime && now <= endTime;
    }

    public bool CheckIsLiving(MgdbIdInfo mgdbIdInfo)
    {
        // A null info counts as not living.
        return mgdbIdInfo != null && CheckIsLiving(mgdbIdInfo.startTime, mgdbIdInfo.endTime);
    }

    #endregion
}
