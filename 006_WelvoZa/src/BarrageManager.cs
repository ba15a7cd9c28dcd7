/*
 * Drives the scrolling comment layers for the playing video. Update polls playback and requests
 * the next timeInterval seconds of comments; SetBarrageMode queues the results, and FixedUpdate
 * hands each due comment to ShowBarrageItem. One coroutine per visible layer waits for a random
 * line with room, then a pooled item is attached and added to CurrentShowItems, which the items
 * clear on exit. Screen rotation and VR mode choose the visible layer through each parent's alpha.
 * Player callbacks set BarrageMoveSpeed, which every item reads.
 */
using LANMETO.Engine;
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 弹幕管理器
/// </summary>
public class BarrageManager : SingletonMono<BarrageManager>
{
    /// <summary>
    /// 3d弹幕
    /// </summary>
    public CanvasGroup BarrageParent3D;
    /// <summary>
    /// 2d弹幕
    /// </summary>
    public CanvasGroup BarrageParent2D;

    public List<Transform> BarrageLines3D;
    public List<Transform> BarrageLines2D;

    public GameObject BarrageItem2DPrefab;
    public GameObject BarrageItem3DPrefab;

    /// <summary>
    /// Records which layer rotation last selected; OnVrModeChange changes only this layer's parent.
    /// </summary>
    public BarrageType barrageType = BarrageType.Barrage2D;

    private BarrageItem barrageItem2D;
    private BarrageItem3D barrageItem3D;

    /// <summary>
    /// Read by every item each frame. Set to 10 while playing and to 0 when paused or loading.
    /// </summary>
    public float BarrageMoveSpeed = 10;
    /// <summary>
    /// Comments that have been fetched but are not yet due; FixedUpdate drains this list.
    /// </summary>
    private List<SearchBarrageItem> SearchBarrageItems = new List<SearchBarrageItem>();

    /// <summary>
    /// Scratch list so that due items are removed after the scan rather than during the indexed
    /// loop.
    /// </summary>
    private List<SearchBarrageItem> removeSearchBarrageItems = new List<SearchBarrageItem>();

    /// <summary>
    /// Comments currently on screen, matched by commentId so the same comment is not spawned twice.
    /// Items remove themselves when they leave.
    /// </summary>
    public List<SearchBarrageItem> CurrentShowItems = new List<SearchBarrageItem>();
    /// <summary>
    /// Scale applied both to each item's transform and to measured text widths.
    /// </summary>
    public float textScale = 0.056f;
    /// <summary>
    /// Fetch window in seconds, compared with player time in milliseconds as timeInterval * 1000.
    /// </summary>
    float timeInterval = 5f;
    /// <summary>
    /// Horizontal room, in local line units, that decides whether a line's last comment has moved
    /// far enough for a new one.
    /// </summary>
    float barrageInterval = 30;

    /// <summary>
    /// Player times in milliseconds; lastFrameVideoTime holds the time of the last fetch.
    /// </summary>
    float currentFrameVideoTime;
    float lastFrameVideoTime;

    private void Start()
    {
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange += GetBarrageMode;
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange += OnPlayStart;
        MediaPlayerManager.Instance.OnPlaybackStateDidChange += OnPlayerStateChangeCallback;
        MediaPlayerManager.Instance.OnLoadStateDidChange += ChangePlayLoadingState;
        MediaPlayerManager.Instance.OnPlaybackDidFinish += OnVideoEnd;

        //屏幕旋转监听，用于切换2d/3d弹幕
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("change_screen_rotation", this.ChangeScreenOrientation);
        LanmetoManager.SDK.OnVrModeChangeDelegate += OnVrModeChange;
        // Applies the current VR state once so that the layers match VR mode from the start
        // instead of waiting for the first change event.
        OnVrModeChange(LanmetoManager.SDK.IsVRMode);
    }

    /// <summary>
    /// In VR mode the selected layer's alpha becomes 0. Spawning requires alpha == 1, so no
    /// comments appear on that layer until VR mode ends.
    /// </summary>
    private void OnVrModeChange(bool vrmode)
    {
        switch (barrageType)
        {
            case BarrageType.Barrage3D:
                BarrageParent3D.alpha = vrmode ? 0 : 1;
                break;
            case BarrageType.Barrage2D:
                BarrageParent2D.alpha = vrmode ? 0 : 1;
                break;
        }
    }

    private void ChangeScreenOrientation(AbstractNotificationMessage message)
    {
        if (message.messageName == "change_screen_rotation")
        {
            int rotation = (message as ChangeScreenRotationMessage).rotation;
            // Rotation 0 selects the 3D layer. Rotations 1 to 3 select the 2D layer unless VR mode
            // is on, in which case nothing changes. Other values are ignored.
            switch (rotation)
            {
                case 0:
                    if (BarrageParent3D != null)
                        BarrageParent3D.alpha = 1;
                    if (BarrageParent2D != null)
                        BarrageParent2D.alpha = 0;
                    barrageType = BarrageType.Barrage3D;
                    break;
                case 1:
                case 2:
                case 3:
                    if (LanmetoManager.SDK.IsVRMode == false)
                    {
                        if (BarrageParent3D != null)
                            BarrageParent3D.alpha = 0;
                        if (BarrageParent2D != null)
                            BarrageParent2D.alpha = 1;
                        barrageType = BarrageType.Barrage2D;
                    }
                    break;
            }
        }

    }

    private void OnDestroy()
    {
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= GetBarrageMode;
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnPlayStart;
        MediaPlayerManager.Instance.OnLoadStateDidChange -= ChangePlayLoadingState;
        MediaPlayerManager.Instance.OnPlaybackStateDidChange -= OnPlayerStateChangeCallback;
        MediaPlayerManager.Instance.OnPlaybackDidFinish -= OnVideoEnd;

        // The null-conditional skips the removal if the notification center no longer exists
        // during teardown.
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("change_screen_rotation", this.ChangeScreenOrientation);
        LanmetoManager.SDK.OnVrModeChangeDelegate -= OnVrModeChange;
    }
    public void Update()
    {
        // Play state 0 stops polling, so no fetch happens in that state.
        if (MediaPlayerManager.Instance.mediaPlayer.GetPlayState() != 0)
        {
            currentFrameVideoTime = MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime();
            // Example: a last fetch at 10000 ms and a current time of 15200 ms trigger a fetch and
            // record 15200. A seek back to 3000 ms triggers a fetch at once because the last time
            // is greater.
            if ((currentFrameVideoTime - lastFrameVideoTime >= timeInterval * 1000) || (lastFrameVideoTime > currentFrameVideoTime))
            {
                lastFrameVideoTime = currentFrameVideoTime;
                GetBarrageMode(0);
            }
        }
    }


    /// <summary>
    /// 监听播放器状态回调
    /// </summary>
    private void OnPlayerStateChangeCallback(int info)
    {
        MediaPlayerPlayState state = (MediaPlayerPlayState)MediaPlayerManager.Instance.GetPlayState();
        MGPLogger.LogInfo($"BarrageManager OnPlayerStateChangeCallback play state: {state}");
        // Other states leave the speed unchanged.
        switch (state)
        {
            case MediaPlayerPlayState.Playing:
                BarrageMoveSpeed = 10f;
                break;
            case MediaPlayerPlayState.Paused:
                BarrageMoveSpeed = 0f;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 监听缓冲状态回调
    /// </summary>
    private void ChangePlayLoadingState(int info)
    {
        int state = MediaPlayerManager.Instance.GetLoadState();
        MGPLogger.LogInfo($"BarrageManager ChangePlayLoadingState play state: {state}");
        if (state == 4)
        {
            this.BarrageMoveSpeed = 0f;
        }
        else
        {
            this.BarrageMoveSpeed = 10f;
        }
    }

    private void OnVideoEnd(int info, string str)
    {
        // Clearing the queue and releasing all pooled objects removes both pending and on-screen
        // comments.
        SearchBarrageItems.Clear();
        GameObjectPool.ReleaseAllObject();
    }

    /// <summary>
    /// A new start also restores the scroll speed before dropping queued and on-screen comments.
    /// </summary>
    private void OnPlayStart(int info)
    {
        this.BarrageMoveSpeed = 10f;
        SearchBarrageItems.Clear();
        GameObjectPool.ReleaseAllObject();
    }

    private void GetBarrageMode(int i)
    {
        // Local files and match live streams get no comments.
        if (VideoSourceAdapter.currentVideo.sourceEnum != PlaySourceEnum.LocalFile && VideoSourceAdapter.currentVideo.sourceEnum != PlaySourceEnum.MatchLive)
        {
            // starttime is the current position in whole seconds, and endtime adds timeInterval to
            // it: 12345 ms gives "12" and "17". Logged-out users send uid "0", and cid prefers
            // EpsID over contId.
            MobileRequest.SearchBarrage(new SearchBarrageRequest
            {
                starttime = ((int)MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime() / 1000).ToString(),
                endtime = ((int)(MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime() / 1000) + timeInterval).ToString(),
                uid = SingletonSuperMono<AccountManager>.Instance.IsLogin ? SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId : "0",
                numid = VideoSourceAdapter.currentVideo.contId,
                cid = string.IsNullOrEmpty(VideoSourceAdapter.currentVideo.EpsID) ? VideoSourceAdapter.currentVideo.contId : VideoSourceAdapter.currentVideo.EpsID
            }, SetBarrageMode); ;
        }
    }
    /// <summary>
    /// 为弹幕管理者设置弹幕数据
    /// </summary>
    public void SetBarrageMode(SearchBarrageMode searchBarrageMode)
    {

        // Results that arrive while the play state is 0 are dropped. Overlapping windows are not
        // deduplicated here; duplicates are only filtered later, against comments still on screen.
        if (MediaPlayerManager.Instance.mediaPlayer.GetPlayState() != 0)
        {
            SearchBarrageItems.AddRange(searchBarrageMode.SearchBarrageItems);
        }

    }

    public void FixedUpdate()
    {
        for (int i = 0; i < SearchBarrageItems.Count; i++)
        {
            // A comment is due once the current time in seconds passes its playtime: at 12.3 s,
            // one with playtime 12 is shown.
            if ((MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime() / 1000f) > SearchBarrageItems[i].playtime)
            {
                ShowBarrageItem(SearchBarrageItems[i]);
                removeSearchBarrageItems.Add(SearchBarrageItems[i]);
            }
        }
        for (int i = 0; i < removeSearchBarrageItems.Count; i++)
        {
            SearchBarrageItems.Remove(removeSearchBarrageItems[i]);
        }
        removeSearchBarrageItems.Clear();
    }

    /// <summary>
    /// 显示弹幕
    /// </summary>
    public void ShowBarrageItem(SearchBarrageItem searchBarrageItem)
    {
        // Each visible layer gets its own wait coroutine, so a comment goes to both layers if both
        // are visible.
        if (BarrageParent2D.alpha == 1)
        {
            StartCoroutine(WaitLastBarrage(searchBarrageItem));
        }
        if (BarrageParent3D.alpha == 1)
        {
            StartCoroutine(WaitLastBarrage3D(searchBarrageItem));
        }
    }

    /// <summary>
    /// Unity's integer Random.Range excludes the upper bound, so line is a valid index into a
    /// non-empty list. An empty line is used at once. Otherwise the line's last child must have an
    /// x below barrageInterval minus its scaled preferred width; a width of 400 gives 30 - 22.4 =
    /// 7.6. If it does not, the coroutine waits 0.5 s and tries another random line, repeating
    /// until one has room.
    /// </summary>
    IEnumerator WaitLastBarrage(SearchBarrageItem searchBarrageItem)
    {
        int line = 0;
        while (true)
        {
            line = Random.Range(0, BarrageLines2D.Count);
            if (BarrageLines2D[line].childCount > 0)
            {
                Vector2 textSize = BarrageLines2D[line].GetChild(BarrageLines2D[line].childCount - 1).GetComponent<ContentImmediate>().GetPreferredSize();
                if (BarrageLines2D[line].GetChild(BarrageLines2D[line].childCount - 1).localPosition.x < barrageInterval - textSize.x * textScale)
                {
                    GetBarrageItem(line, searchBarrageItem);
                    yield break;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                break;
            }
        }

        GetBarrageItem(line, searchBarrageItem);
    }
    /// <summary>
    /// The same line search, run over the 3D lines.
    /// </summary>
    IEnumerator WaitLastBarrage3D(SearchBarrageItem searchBarrageItem)
    {
        int line = 0;
        while (true)
        {
            line = Random.Range(0, BarrageLines3D.Count);
            if (BarrageLines3D[line].childCount > 0)
            {
                Vector2 textSize = BarrageLines3D[line].GetChild(BarrageLines3D[line].childCount - 1).GetComponent<ContentImmediate>().GetPreferredSize();
                if (BarrageLines3D[line].GetChild(BarrageLines3D[line].childCount - 1).localPosition.x < barrageInterval - textSize.x * textScale)
                {
                    GetBarrageItem(line, searchBarrageItem);
                    yield break;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                break;
            }
        }
        GetBarrageItem(line, searchBarrageItem);

    }

    private void GetBarrageItem(int line, SearchBarrageItem searchBarrageItem)
    {
        // Contains uses CompareBarrageItem, so an equal commentId already on screen blocks
        // spawning. Alpha is checked again because the layer may have changed while the coroutine
        // waited.
        if (!CurrentShowItems.Contains(searchBarrageItem, new CompareBarrageItem()))
        {
            //打包2d弹幕
            if (BarrageParent2D.alpha == 1)
            {
                GameObject go = GameObjectPool.CreateObject(BarrageItem2DPrefab, Vector3.zero, Quaternion.identity);
                SetBarrageItem(searchBarrageItem, go, BarrageLines2D[line]);
            }
            //打包3d弹幕
            if (BarrageParent3D.alpha == 1)
            {
                GameObject go = GameObjectPool.CreateObject(BarrageItem3DPrefab, Vector3.zero, Quaternion.identity);
                SetBarrageItem(searchBarrageItem, go, BarrageLines3D[line]);
            }
        }
        else
        {
            MGPLogger.LogInfo("弹幕正在显示中");
        }
    }

    private void SetBarrageItem(SearchBarrageItem searchBarrageItem, GameObject go, Transform parent)
    {
        // The object stays inactive while it is re-parented and positioned; SetData activates it
        // again.
        go.SetActive(false);
        //调整父节点
        go.transform.parent = parent;
        // Placing it last makes it the child that the wait coroutines measure as the newest on the
        // line.
        go.transform.SetSiblingIndex(go.transform.parent.transform.childCount - 1);
        go.transform.position = Vector3.zero;
        // Matches the textScale that the items use when computing TextWidth.
        go.transform.localScale = Vector3.one * textScale;
        //设置播放信息
        go.GetComponent<global::BarrageItem>().SetData(searchBarrageItem);
        CurrentShowItems.Add(searchBarrageItem);
    }

    /// <summary>
    /// 发弹幕
    /// </summary>
    public void SendBarrageMsg(string msg)
    {
        // Nothing is sent while the play state is 0, and only a toast is shown when the network is
        // unreachable.
        if (MediaPlayerManager.Instance.GetPlayState() == 0)
        {
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Toast.Instance.ShowToast("网络不给力", 1.5f);
            return;
        }

        MobileRequest.SendBarrage(new SendBarrageRequest
        {
            cid = string.IsNullOrEmpty(VideoSourceAdapter.currentVideo.EpsID) ? VideoSourceAdapter.currentVideo.contId : VideoSourceAdapter.currentVideo.EpsID,
            msg = msg,
            uid = SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId,
            numid = VideoSourceAdapter.currentVideo.contId,
            playtime = ((int)(MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime() / 1000)).ToString()
        });

        // The comment is shown locally right after the request is issued. Its new GUID commentId
        // keeps the duplicate check from matching any other comment.
        SearchBarrageItem searchBarrageItem = new SearchBarrageItem();
        searchBarrageItem.uid = SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId;
        searchBarrageItem.msg = msg;
        searchBarrageItem.numid = VideoSourceAdapter.currentVideo.contId;
        searchBarrageItem.playtime = (int)(MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime() / 1000);
        searchBarrageItem.commentId = System.Guid.NewGuid().ToString();
        ShowBarrageItem(searchBarrageItem);

    }
}
/// <summary>
/// Equality by commentId, used by Contains on CurrentShowItems. A null item hashes to 0.
/// </summary>
public class CompareBarrageItem : IEqualityComparer<SearchBarrageItem>
{
    public bool Equals(SearchBarrageItem x, SearchBarrageItem y)
    {

        return x.commentId == y.commentId;
    }

    public int GetHashCode(SearchBarrageItem p)
    {
        if (p == null)
        { return 0; }
        return p.commentId.GetHashCode();
    }
}
