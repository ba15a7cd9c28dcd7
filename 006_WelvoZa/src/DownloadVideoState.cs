/*
 * Drives the downloaded-videos tab of UserVideoWindow. On entry it wires the edit, select-all,
 * cancel and delete buttons, checks the login token and requests the download data; the total
 * count later arrives through OnGetDownloadDataCount, which reloads the marquee. The marquee then
 * asks this state for a page count and for cells, and each cell is filled asynchronously with a
 * page of up to ten groups. isEditor, isAllSelect and deleteFileDownloadTasks are shared by every
 * cell built and changed by the button handlers and selection callbacks, and CheckDeleteList
 * recomputes the button states. OnStateExit removes the listeners added on entry, so the two must
 * stay paired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using IxvoRa.Class;

public class DownloadVideoState : IState<UserVideoWindow>, IMarqueeDelegate
{

    public UserVideoWindow StateReference { get; set; }
    public MarqueeGroup downloadMarqueeGroup;

    private HistoryBusiness historyBusiness;
    private LoginBusiness loginBusiness;

    private Button editorBtn;
    private Button allSelectBtn;
    private Button cancelSelectBtn;
    private Button deleteBtn;

    /// <summary>
    /// Page size: each marquee cell holds up to this many download groups.
    /// </summary>
    private const int ITEM_PER_CELL = 10;
    /// <summary>
    /// Set only by the page-count callback, so GetMarqueeListCount returns 0 until that arrives.
    /// </summary>
    private int totalCount;

    private bool isEditor = false;
    private bool isAllSelect = false;
    /// <summary>
    /// Tasks chosen for deletion. Adds skip duplicates, and select-all replaces the whole list with
    /// the manager's download list.
    /// </summary>
    private List<FileDownloadTask> deleteFileDownloadTasks = new List<FileDownloadTask>();
    /// <summary>
    /// Every cell built by GetMarqueeItem, walked by the edit and selection handlers. Entries are
    /// null-checked because destroyed Unity objects compare equal to null.
    /// </summary>
    private List<DownloadMarqueeCell> downloadMarqueeCells = new List<DownloadMarqueeCell>();


    /// <summary>
    /// UserPlayVideoGroupUI 每次下载滚动替换类型
    /// </summary>
    /// <param name="group"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        // The cell is returned before its data arrives. The callback later attaches the handlers
        // and applies the current edit and selection state, so cells built mid-edit start in the
        // matching mode.
        var cell = group.GetPrefabInstance(group.marqueeCellPrefab) as DownloadMarqueeCell;

        historyBusiness.GetDownloadData(index: index, (dataList) =>
         {
             cell.OnSelectedClick = OnEditorClick;
             cell.OnItemClick = OnDownloadItemClick;
             cell.OnSerialItemClick = OnSerialItemCallBack;
             cell.DownloadTaskComplete = ReloadDownLoadMarquee;
             cell.SetData(dataList, isEditor, isAllSelect, deleteFileDownloadTasks);
         });
        downloadMarqueeCells.Add(cell);
        return cell;
    }

    /// <summary>
    /// UserPlayVideoGroupUI 下载视频总条数/10 列表滚动条计算
    /// </summary>
    /// <returns></returns>
    public int GetMarqueeListCount()
    {
        // Rounds up so a partial page still gets a cell: 23 groups give 3, and 0 gives 0.
        return Mathf.CeilToInt(totalCount * 1.0F / ITEM_PER_CELL);
    }

    public void OnStateBreathe()
    {

    }

    public void OnStateEnter()
    {
        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }

        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }

        // Subscribing only when no handler is attached keeps re-entry from stacking handlers.
        // OnGetDownloadDataCount detaches itself, so each entry subscribes it once again.
        if (historyBusiness.OnGetDownloadPageCount == null)
        {
            historyBusiness.OnGetDownloadPageCount += OnGetDownloadDataCount;
        }
        StateReference.PageNumInfo.SetActive(false);
        isEditor = false;
        isAllSelect = false;
        editorBtn = StateReference.EditorBtn;
        allSelectBtn = StateReference.AllSelectBtn;
        deleteBtn = StateReference.DeleteBtn;
        cancelSelectBtn = StateReference.CancelSelectBtn;

        editorBtn.onClick.AddListener(ChangeEditorState);
        allSelectBtn.onClick.AddListener(AllSelectBtnClick);
        deleteBtn.onClick.AddListener(DeleteDownLoadList);
        cancelSelectBtn.onClick.AddListener(CancelSelectBtnClick);
        editorBtn.gameObject.SetActive(true);
        StateReference.downloadMarqueeGroup.gameObject.SetActive(true);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(true);
        downloadMarqueeGroup = StateReference.downloadMarqueeGroup;
        downloadMarqueeGroup.SetMarqueeDelegate(this);
        // Without a token, the list is cleared and no data is requested.
        if (loginBusiness.SecondaryToken == null)
        {
            Singleton<WindowManager>.Instance.ShowToast("请先登录", 2.0f, -20f, null, 1f);
            downloadMarqueeGroup.ClearMarquee();
            return;
        }
        historyBusiness.GetDownloadData(0, null);
    }


    public void OnStateExit()
    {
        editorBtn.onClick.RemoveListener(ChangeEditorState);
        allSelectBtn.onClick.RemoveListener(AllSelectBtnClick);
        deleteBtn.onClick.RemoveListener(DeleteDownLoadList);
        cancelSelectBtn.onClick.RemoveListener(CancelSelectBtnClick);
        StateReference.downloadMarqueeGroup.gameObject.SetActive(false);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(false);
        StateReference.SerialVideoPanel.gameObject.SetActive(false);
        editorBtn.gameObject.SetActive(false);
        allSelectBtn.gameObject.SetActive(false);
        deleteBtn.gameObject.SetActive(false);
        cancelSelectBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unsubscribes before reloading so the count is applied once per entry; the reload restarts at
    /// page 0 with the new totalCount.
    /// </summary>
    private void OnGetDownloadDataCount(int result)
    {
        Debug.Log($"ZXK DownloadDataCount {result}");

        historyBusiness.OnGetDownloadPageCount -= OnGetDownloadDataCount;
        totalCount = result;

        downloadMarqueeGroup.ReloadMarquee(0);
    }

    private void OnDownloadItemClick(FileDownloadTask data)
    {
        Debug.Log("ZXK on DownloadItem click " + data.videoPath);

        float seekTime = 0;

        if (loginBusiness.IsLogin)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;
            string contId = data.contId;
            // The stored value for this user and content is parsed with float.Parse, which throws
            // on text that is not a number.
            if (historyBusiness.SeletDataSql(userId, "contId", contId, "download") != null)
            {
                seekTime = float.Parse(historyBusiness.SeletDataSql(userId, "contId", contId, "download"));
            }
        }

        // The int cast binds before the multiply, so a stored 12.7 seeks to 12 * 1000 = 12000.
        VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Local).SetUrl(data.videoPath).SetSeekTime((int)seekTime * 1000).Save();
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }

    /// <summary>
    /// Selecting a group adds all of its tasks without duplicates, and deselecting removes each one
    /// present. Both paths end in CheckDeleteList so the delete button follows the selection.
    /// </summary>
    private void OnEditorClick(bool isSelect, DownLoadVideoItem data)
    {
        if (isSelect)
        {
            foreach (var download in data.VideoDownloadTasks)
            {
                if (!deleteFileDownloadTasks.Contains(download))
                {
                    deleteFileDownloadTasks.Add(download);
                }
            }
        }
        else
        {
            foreach (var download in data.VideoDownloadTasks)
            {
                if (deleteFileDownloadTasks.Contains(download))
                {
                    deleteFileDownloadTasks.Remove(download);
                }
            }
        }
        CheckDeleteList();
    }

    private void ChangeEditorState()
    {
        // Edit mode cannot be entered when no downloaded files exist.
        var videos = Singleton<FileDownloadManager>.Instance.GetVideoDownloadFile();
        if (videos == null || videos.Count == 0)
        {
            return;
        }
        // Toggling resets every item's delete toggle and shows select-all and delete only while
        // editing. Cancel stays hidden until select-all is pressed.
        isEditor = !isEditor;
        for (int i = 0; i < downloadMarqueeCells.Count; i++)
        {
            if (downloadMarqueeCells[i] != null)
            {
                for (int j = 0; j < downloadMarqueeCells[i].downloadMarqueeItems.Count; j++)
                {
                    downloadMarqueeCells[i].downloadMarqueeItems[j]?.ChangeEditoState(isEditor);
                    downloadMarqueeCells[i].downloadMarqueeItems[j].deleteToggle.isOn = false;
                }
            }
        }
        allSelectBtn.gameObject.SetActive(isEditor);
        cancelSelectBtn.gameObject.SetActive(false);
        deleteBtn.gameObject.SetActive(isEditor);
    }

    /// <summary>
    /// Pushes the shared selection to every item. With isAllSelect, all checkboxes go on; otherwise
    /// each follows whether its first task is in deleteFileDownloadTasks.
    /// </summary>
    private void ChangeSelectedState()
    {
        for (int i = 0; i < downloadMarqueeCells.Count; i++)
        {
            if (downloadMarqueeCells[i] != null)
            {
                for (int j = 0; j < downloadMarqueeCells[i].downloadMarqueeItems.Count; j++)
                {
                    downloadMarqueeCells[i].downloadMarqueeItems[j]?.ChangeSelectState(isAllSelect, deleteFileDownloadTasks);
                }
            }
        }
    }

    /// <summary>
    /// Items are updated before the list is replaced. The list then holds whatever
    /// GetVideoDownloadFile returns, so a following delete covers every downloaded task.
    /// </summary>
    private void AllSelectBtnClick()
    {
        isAllSelect = true;
        ChangeSelectedState();
        allSelectBtn.gameObject.SetActive(false);
        cancelSelectBtn.gameObject.SetActive(true);
        var videos = Singleton<FileDownloadManager>.Instance.GetVideoDownloadFile();
        deleteFileDownloadTasks = videos;
    }

    /// <summary>
    /// Clears the selection before refreshing the items, so each checkbox is checked against the
    /// now empty list and turns off.
    /// </summary>
    private void CancelSelectBtnClick()
    {
        isAllSelect = false;
        deleteFileDownloadTasks.Clear();
        ChangeSelectedState();
        allSelectBtn.gameObject.SetActive(true);
        cancelSelectBtn.gameObject.SetActive(false);
    }


    /// <summary>
    /// 删除下载视频列表
    /// </summary>
    private void DeleteDownLoadList()
    {
        if (deleteFileDownloadTasks != null)
        {
            // Each task is removed through the download manager. For a logged-in user, its history
            // row keyed by contId is removed as well.
            for (int i = 0; i < deleteFileDownloadTasks.Count; i++)
            {
                Singleton<FileDownloadManager>.Instance.DeleteDownload(deleteFileDownloadTasks[i]);
                if (loginBusiness.IsLogin)
                {
                    string userId = loginBusiness.SecondaryToken.userInfo.userId;
                    string contId = deleteFileDownloadTasks[i].contId;
                    historyBusiness.DeleteDataSql(userId, "contId", contId, "playMode");
                }
            }
        }

        CheckDeleteList();
    }

    /// <summary>
    /// 检查删除列表里有没有下载文件
    /// </summary>
    private void CheckDeleteList()
    {
        // Once no downloaded files remain, edit mode is left and all edit buttons are hidden.
        var videos = Singleton<FileDownloadManager>.Instance.GetVideoDownloadFile();
        if (videos == null || videos.Count == 0)
        {
            isEditor = false;
            for (int i = 0; i < downloadMarqueeCells.Count; i++)
            {
                if (downloadMarqueeCells[i] != null)
                {
                    for (int j = 0; j < downloadMarqueeCells[i].downloadMarqueeItems.Count; j++)
                    {
                        downloadMarqueeCells[i].downloadMarqueeItems[j]?.ChangeEditoState(isEditor);
                        downloadMarqueeCells[i].downloadMarqueeItems[j].deleteToggle.isOn = false;
                    }

                }
            }
            cancelSelectBtn.gameObject.SetActive(false);
            allSelectBtn.gameObject.SetActive(false);
            deleteBtn.gameObject.SetActive(false);
        }

        // While editing with nothing selected, select-all is offered again.
        if (isEditor && deleteFileDownloadTasks.Count == 0)
        {
            allSelectBtn.gameObject.SetActive(true);
        }

        // Delete is clickable only in edit mode with at least one task selected.
        deleteBtn.interactable = deleteFileDownloadTasks.Count > 0 && isEditor;
    }

    private void OnSerialItemCallBack(DownLoadVideoItem downLoadVideoItem)
    {
        // The panel gets a fresh list holding the same task objects, so removing tasks there does
        // not change this group's list.
        StateReference.SerialVideoPanel.DownLoadVideoItem.VideoDownloadTasks = new List<FileDownloadTask>();
        foreach (var download in downLoadVideoItem.VideoDownloadTasks)
        {
            StateReference.SerialVideoPanel.DownLoadVideoItem.VideoDownloadTasks.Add(download);
        }
        StateReference.SerialVideoPanel.DownLoadVideoItem.IsTV = downLoadVideoItem.IsTV;
        StateReference.SerialVideoPanel.DownLoadVideoItem.Name = downLoadVideoItem.Name;
        StateReference.SerialVideoPanel.DownLoadVideoItem.Count = downLoadVideoItem.Count;
        Debug.LogError($"StateReference.SerialVideoPanel.DownLoadVideoItem.Name{StateReference.SerialVideoPanel.DownLoadVideoItem.Name}");
        StateReference.SerialVideoPanel.gameObject.SetActive(true);
        // After it changes downloads, the panel reloads this tab through ReloadDownLoadMarquee.
        StateReference.SerialVideoPanel.ReloadDownloadMarquee = ReloadDownLoadMarquee;

    }

    private void ReloadDownLoadMarquee()
    {
        // Switching to Idel and back to DownloadVideo re-enters this tab rather than reloading the
        // marquee in place.
        StateReference.stateMachine.ChangeState(UserPlayVideoInfoState.Idel);
        StateReference.stateMachine.ChangeState(UserPlayVideoInfoState.DownloadVideo);
    }
}
