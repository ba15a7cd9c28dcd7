/*
 * A debug MonoBehaviour that draws an immediate-mode panel of buttons and text fields. Each button
 * sends one request through the HTTPController singleton and stores or logs the reply. Replies
 * from button callbacks go into public fields so they can be inspected in the Unity Inspector.
 * Content info and play points arrive instead through DataManager events, which are subscribed in
 * OnEnable. Get1, Get2 and Get3 build a three-level tree: level-one pages, their level-two pages,
 * and each page's content, with each level requested by the id of its parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class HTTPTest:MonoBehaviour
{
    [Header("更多精彩")]
    MoreWanderfulData moreWanderfulData;
    public List<MoreWonderfulLevelOnePageData> MoreWonderfulLevelOnePageData;
    public List<MoreWonderfulLevelTwoPageData> MoreWonderfulLevelTwoPageData;
    public List<ContentData> MoreWonderfulLevelPageContentData;
    [Header("剧集信息")]
    public ContentInfoData ContentInfoData;
    public SeriesPlayData SeriesPlayData;
    public SeriesPlayPointData SeriesPlayPointData;
    [Header("下载地址")]  
    public DownloadData DownloadData;

    /// <summary>
    /// These hold the text-field values; OnGUI reads and rewrites them on every GUI event, so each
    /// holds whatever was last typed.
    /// </summary>
    string contentID;
    string contentName;
    /// <summary>
    /// Four text fields in OnGUI share this value, so editing any one of them changes what the
    /// others show and what the play-point, play-url and history buttons send.
    /// </summary>
    string seriesId;
    string seriesRate;
    string  contDisplayPlay;
    string levelOnePage;
    string levelTwoPage;
    /// <summary>
    /// Subscribes three handlers to the DataManager singleton's events. OnDisable removes the same
    /// three, so a disabled or destroyed component is not left referenced by, or called from, those
    /// events.
    /// </summary>
    private void OnEnable()
    {
        // The failure event goes to a handler that ignores its string and logs one fixed message.
        DataManager.Instance.OnReturnCodeFailed += OnContentPlayUrlReveicedFail;
        DataManager.Instance.OnContentInfoReveiced += OnContentInfoReveiced;
        DataManager.Instance.OnContentPlayPointReceived += OnContentPlayPointReceived;
    }
    private void OnDisable()
    {
        DataManager.Instance.OnReturnCodeFailed -= OnContentPlayUrlReveicedFail;
        DataManager.Instance.OnContentInfoReveiced -= OnContentInfoReveiced;
        DataManager.Instance.OnContentPlayPointReceived -= OnContentPlayPointReceived;
    }

    private void Start()
    {
    }
    /// <summary>
    /// Unity calls this several times per frame, once per GUI event. A button's block runs only on
    /// the call where that button was clicked, so each click sends one request.
    /// </summary>
    private void OnGUI()
    {
        GUILayout.BeginVertical("Box");
        if (GUILayout.Button("更多精彩一级页面"))
        {
            // The reply replaces the whole MoreWonderfulLevelOnePageData list rather than adding
            // to it.
            HTTPController.Instance.GetMoreWonderfulLevelOnePage((List<MoreWonderfulLevelOnePageData> p)=> 
            {
                MoreWonderfulLevelOnePageData = p;
            }, null);
        }
        GUILayout.BeginHorizontal();
        // This field takes a level-one page id, the same value Get2 passes from a level-one node's
        // data.id.
        levelOnePage = GUILayout.TextField(levelOnePage, GUILayout.Width(200));
        if (GUILayout.Button("更多精彩二级页面"))
        {
            HTTPController.Instance.GetMoreWonderfulLevelTwoPage(levelOnePage,(List<MoreWonderfulLevelTwoPageData> p) =>
            {
                MoreWonderfulLevelTwoPageData = p;
            }, null);
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        // This field takes a level-two page id, matching Get3's use of a level-two node's data.id.
        levelTwoPage= GUILayout.TextField(levelTwoPage, GUILayout.Width(200));
        if (GUILayout.Button("更多精彩页面内容"))
        {
            HTTPController.Instance.GetMoreWonderfulLevelPageContent(levelTwoPage, (List<ContentData> p) =>
            {
                MoreWonderfulLevelPageContentData = p;
            }, null);
        }
        GUILayout.EndHorizontal();
        GUILayout.EndHorizontal();
        GUILayout.Space(10);
        GUILayout.BeginVertical("Box");
        GUILayout.BeginHorizontal();
        contentID = GUILayout.TextField(contentID, GUILayout.Width(200));
        if (GUILayout.Button("查询内容信息"))
        {
            // No callback is given here; ContentInfoData is filled only by the
            // OnContentInfoReveiced handler subscribed in OnEnable.
            HTTPController.Instance.GetContentInfo(contentID,null);
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        seriesId = GUILayout.TextField(seriesId, GUILayout.Width(200));
        if (GUILayout.Button("获取打点信息"))
        {
            // The play-point reply reaches this class only through OnContentPlayPointReceived,
            // which only logs it.
            HTTPController.Instance.GetPlayPoint(seriesId, null);
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        seriesId = GUILayout.TextField(seriesId, GUILayout.Width(200));
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        seriesId = GUILayout.TextField(seriesId, GUILayout.Width(200));
        seriesRate = GUILayout.TextField(seriesRate, GUILayout.Width(200));
        if (GUILayout.Button("获取播放地址"))
        {
            // The string reply is only written to the console; this button does not set
            // SeriesPlayData.
            HTTPController.Instance.GetPlayUrl(seriesId,seriesRate,(string obj) =>
            {
                Debug.Log(obj);
            },null);
        }
        GUILayout.EndHorizontal();
        GUILayout.EndHorizontal();
        GUILayout.Space(10);
        GUILayout.BeginHorizontal("Box");
        contentID = GUILayout.TextField(contentID, GUILayout.Width(200));
        contentName = GUILayout.TextField(contentName, GUILayout.Width(200));
        seriesId = GUILayout.TextField(seriesId, GUILayout.Width(200));
        if (GUILayout.Button("上传记录"))
        {
            // Sends the three typed values, with empty strings for the remaining four text
            // arguments.
            HTTPController.Instance.SendHistory(contentID, contentName, seriesId, "", "", "", "", null);
        }
        GUILayout.EndHorizontal();
    }
    void OnNavInitialized(int obj)
    {
        Debug.Log("获取大厅页面数目："+obj);
    }
    void OnNavPageInitialized(HotRecommendedPageData obj)
    {
        Debug.Log("获取大厅单个页面信息：" + obj.name);
    }
    void OnChannelCategoryInitialized(ChannelType arg1, ChannelCategoryData arg2)
    {
        Debug.Log("获取频道筛选信息成功:" + arg1);
    }
    void OnChannelPageCountReveicedReveiced(ChannelType arg1, int arg2)
    {
        Debug.Log("获取频道总页数成功：" + arg2);
    }
    void OnChannelPageReveiced(ChannelPageData arg1)
    {
        Debug.Log("获取频道筛选信息成功");
    }
    /// <summary>
    /// Keeps the received content info in the public field so it shows in the Inspector after a
    /// query.
    /// </summary>
    void OnContentInfoReveiced(ContentInfoData obj)
    {
        Debug.Log("获取媒资信息;" + obj.name);
        ContentInfoData = obj;
    }
    void OnContentPlayUrlReveiced(SeriesPlayData obj)
    {
        Debug.Log("获取视频播放地址成功");
        this.SeriesPlayData = obj;
    }
    void OnContentPlayUrlReveicedFail(string obj)
    {
        Debug.Log("获取视频播放地址失败");
    }
    void OnContentPlayPointReceived(SeriesPlayPointData obj)
    {
        Debug.Log("获取视频播放打点成功");
    }
    void OnGuessYouLikeReveiced(List<ContentData> obj)
    {
        Debug.Log("获取猜你喜欢成功");
    }

    /// <summary>
    /// Replaces the tree root with a new list and adds one node per level-one page, in reply order,
    /// each with an empty child list. It then requests that node's level-two pages through Get2
    /// straight away.
    /// </summary>
    void Get1() 
    {
        HTTPController.Instance.GetMoreWonderfulLevelOnePage((List<MoreWonderfulLevelOnePageData> p) =>
        {
            moreWanderfulData.datas = new List<LevelOnePageData>();
            for (int i = 0; i < p.Count; i++)
            {
                LevelOnePageData data = new LevelOnePageData
                {
                    data = p[i],
                    datas = new List<LevelTwoPageData>()
                };
                moreWanderfulData.datas.Add(data);
                Get2(data);
            }
        }, null);
    }
    /// <summary>
    /// Appends one node per level-two page to the given level-one node. That node's datas list must
    /// already exist, as Get1 creates it before calling. Content lists are left empty here.
    /// </summary>
    void Get2(LevelOnePageData levelOnePageData)
    {
        HTTPController.Instance.GetMoreWonderfulLevelTwoPage(levelOnePageData.data.id, (List<MoreWonderfulLevelTwoPageData> p) =>
        {
            for (int i = 0; i < p.Count; i++)
            {
                LevelTwoPageData data = new LevelTwoPageData
                {
                    data = p[i],
                    datas = new List<ContentData>()
                };
                levelOnePageData.datas.Add(data);
            }
        }, null);
    }
    /// <summary>
    /// Appends every content item in the reply to the node, requested by the node's page id. It
    /// appends rather than replaces, so calling it twice for one node duplicates the items.
    /// </summary>
    void Get3(LevelTwoPageData data)
    {
        HTTPController.Instance.GetMoreWonderfulLevelPageContent(data.data.id, (List<ContentData> p) =>
        {
            for (int i = 0; i < p.Count; i++)
            {
                data.datas.Add(p[i]);
            }
        }, null);
    }

    /// <summary>
    /// These nested node types make up the tree built by Get1 to Get3: a root, level-one pages
    /// holding their level-two children, and level-two pages holding their content.
    /// </summary>
    [System.Serializable]
    public class MoreWanderfulData
    {
        public List<LevelOnePageData> datas;
    }
    [System.Serializable]
    public class LevelOnePageData
    {
        public MoreWonderfulLevelOnePageData data;
        public List<LevelTwoPageData> datas;
    }
    [System.Serializable]
    public class LevelTwoPageData 
    {
        public  MoreWonderfulLevelTwoPageData data;
        public List<ContentData> datas;
    }
}
