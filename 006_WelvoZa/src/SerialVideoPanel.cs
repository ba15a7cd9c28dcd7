/*
 * Shows a downloaded series' video tasks as a paged vertical marquee, four tasks per cell, where
 * the user can play one task or select several to delete. As the marquee's delegate, the panel
 * reports the page count and builds each cell from a slice of the task list. Every cell gets the
 * same selection list and the same click callbacks. Cell callbacks and the Editor, Select,
 * UnSelect and Delete buttons change the shared isEditor and isAllSelect flags and the selection
 * list, then push the change to every cell built so far.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class SerialVideoPanel : MonoBehaviour, IMarqueeDelegate
{
    public Button Editor;
    public Button Close;
    public Button Select;
    public Button UnSelect;
    public Button Delete;
    public GameObject PageNumInfo;
    public Text CurrentPage;
    public Text TotalPage;

    public Action ReloadDownloadMarquee;

    /// <summary>
    /// Tasks marked for deletion. The same list instance goes to every cell through SetData, so
    /// cells and the panel share one selection state.
    /// </summary>
    private List<FileDownloadTask> deleteFileDownloadTasks = new List<FileDownloadTask>();
    /// <summary>
    /// Every cell built by GetMarqueeItem, kept so that edit and select changes can be pushed to
    /// each of them.
    /// </summary>
    private List<DownloadSerialMarqueeCell> downloadSerialMarqueeCells = new List<DownloadSerialMarqueeCell>();

    /// <summary>
    /// Number of tasks per marquee cell, used by both the page count and the slicing in
    /// GetSmallVideoList.
    /// </summary>
    private int count = 4;

    private LoginBusiness loginBusiness;

    private HistoryBusiness historyBusiness;


    private bool isEditor;
    private bool isAllSelect;

    public VerticalMarqueeGroup VerticalMarqueeGroup;
    public DownLoadVideoItem DownLoadVideoItem = new DownLoadVideoItem();
    /// <summary>
    /// Awake runs before OnEnable, so the group already has this panel as its delegate when
    /// OnEnable reloads the marquee.
    /// </summary>
    private void Awake()
    {
        if (loginBusiness == null)
        {
            loginBusiness =
                Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }

        if (historyBusiness == null)
        {
            historyBusiness =
                Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }
        this.VerticalMarqueeGroup.SetMarqueeDelegate(this);

        // Hiding the panel runs OnDisable, then ReloadDownloadMarquee is invoked. It has no null
        // check, so it must be assigned before Close is clicked.
        this.Close.onClick.AddListener(() =>
        {

            this.gameObject.SetActive(false);

            ReloadDownloadMarquee();


        });

    }
    /// <summary>
    /// Each enable starts outside edit mode with nothing all-selected. OnDisable removes these
    /// listeners, so re-enabling does not attach a second copy.
    /// </summary>
    public void OnEnable()
    {
        isEditor = false;
        isAllSelect = false;
        this.Editor.onClick.AddListener(this.ChangeEditorState);
        this.Select.onClick.AddListener(this.AllSelectBtnClick);
        this.Delete.onClick.AddListener(this.DeleteDownLoadList);
        this.UnSelect.onClick.AddListener(this.CancelSelectBtnClick);

        this.Editor.gameObject.SetActive(true);

        this.VerticalMarqueeGroup.PageNumAction = SetPageInfo;

        this.VerticalMarqueeGroup.ReloadMarquee();
    }

    public void OnDisable()
    {
        this.Editor.onClick.RemoveListener(this.ChangeEditorState);
        this.Select.onClick.RemoveListener(this.AllSelectBtnClick);
        this.Delete.onClick.RemoveListener(this.DeleteDownLoadList);
        this.UnSelect.onClick.RemoveListener(this.CancelSelectBtnClick);
        this.VerticalMarqueeGroup.PageNumAction -= SetPageInfo;
        this.Editor.gameObject.SetActive(false);
        this.Select.gameObject.SetActive(false);
        this.Delete.gameObject.SetActive(false);
        this.UnSelect.gameObject.SetActive(false);

        this.VerticalMarqueeGroup.ClearMarquee();
    }


    /// <summary>
    /// Rounds up so a partly filled last cell still gets a page. The float cast avoids integer
    /// division: 10 items / 4 = 2.5 gives 3, where int division would give 2.
    /// </summary>
    public int GetMarqueeListCount()
    {
        return Mathf.CeilToInt((float) DownLoadVideoItem.Count / count);
    }

    /// <summary>
    /// Builds the cell for one page from a new prefab instance and wires its callbacks. It passes
    /// the current edit and all-select flags with the shared selection list, then records the cell.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        var marqueeItem = @group.GetPrefabInstance(@group.marqueeCellPrefab) as DownloadSerialMarqueeCell;
        Debug.LogError(index);
        List<FileDownloadTask> smallVideoList;
        smallVideoList = GetSmallVideoList(index);


        marqueeItem.DownLoadVideoItem = this.DownLoadVideoItem;
        marqueeItem.OnSelectedClick = this.OnEditorClick;
        marqueeItem.OnItemClick = this.OnDownloadItemClick;
        marqueeItem.SetData(smallVideoList, isEditor, isAllSelect, deleteFileDownloadTasks);
        downloadSerialMarqueeCells.Add(marqueeItem);
        return marqueeItem;
    }

    /// <summary>
    /// Returns up to count tasks starting at count * index, stopping at the end of the list. With
    /// 10 tasks and index 2, startIndex is 8, so tasks 8 and 9 are returned.
    /// </summary>
    private List<FileDownloadTask> GetSmallVideoList(int index)
    {
        List<FileDownloadTask> smallVideoList = new List<FileDownloadTask>();
        int startIndex = count * index;
        for (int i = 0; i < count; i++)
        {
            if (startIndex + 1 > DownLoadVideoItem.VideoDownloadTasks.Count)
            {
                break;
            }

            smallVideoList.Add(DownLoadVideoItem.VideoDownloadTasks[startIndex]);
            startIndex++;
        }


        return smallVideoList;
    }

    /// <summary>
    /// current is zero-based and is shown plus one. With no pages, the page-number display is
    /// hidden.
    /// </summary>
    private void SetPageInfo(int current, int total)
    {
        if (total > 0)
        {
            Debug.LogError("current:" + current + " total: " + total);
            this.PageNumInfo.gameObject.SetActive(true);
            this.CurrentPage.text = (current + 1).ToString();
            this.TotalPage.text = total.ToString();
        }
        else
        {
            Debug.LogError("total: " + total);
            this.PageNumInfo.gameObject.SetActive(false);
        }
    }


    private void OnDownloadItemClick(FileDownloadTask data)
    {
        Debug.Log("Dev on DownloadItem click " + data.videoPath);
        float position = 0;
        if (loginBusiness.IsLogin)
        {
            //历史播放记录查询
            string userId = loginBusiness.SecondaryToken.userInfo.userId;
            string contId = data.contId;
            // With no history record, position stays 0.
            if (historyBusiness.SeletDataSql(userId, "contId", contId, "download") != null)
            {
                position = float.Parse(historyBusiness.SeletDataSql(userId, "contId", contId, "download"));
            }
        }


        // The cast applies to position before the multiply, so the fraction is dropped: a stored
        // 12.7 becomes 12, then 12000.
        VideoSourceAdapter.Create()

            .SetSourceEnum(PlaySourceEnum.Local) // 视频播放本地来源
            .SetUrl(data.videoPath)
            .SetSeekTime((int) position * 1000)
            .Save();

        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }

    /// <summary>
    /// Adds or removes the task without creating duplicates, then refreshes the Select and Delete
    /// buttons.
    /// </summary>
    private void OnEditorClick(bool isSelect, FileDownloadTask data)
    {
        if (isSelect)
        {
            if (!deleteFileDownloadTasks.Contains(data))
            {
                deleteFileDownloadTasks.Add(data);
            }
        }
        else
        {
            if (deleteFileDownloadTasks.Contains(data))
            {
                deleteFileDownloadTasks.Remove(data);
            }
        }
        
        CheckDeleteList();
    }

    /// <summary>
    /// Does nothing when there are no tasks. Otherwise it flips edit mode on every built cell item,
    /// clears each delete toggle, and shows Select and Delete only while editing.
    /// </summary>
    private void ChangeEditorState()
    {
        List<FileDownloadTask> list = this.DownLoadVideoItem.VideoDownloadTasks;
        if (list == null || list.Count == 0)
        {
            return;
        }

        isEditor = !isEditor;
        for (int i = 0; i < downloadSerialMarqueeCells.Count; i++)
        {
            if (downloadSerialMarqueeCells[i] != null)
            {
                for (int j = 0; j < downloadSerialMarqueeCells[i].serialVideoMarqueeItems.Count; j++)
                {
                    downloadSerialMarqueeCells[i].serialVideoMarqueeItems[j]?.ChangeEditoState(isEditor);
                    downloadSerialMarqueeCells[i].serialVideoMarqueeItems[j].deleteToggle.isOn = false;
                }
            }
        }

        this.Select.gameObject.SetActive(isEditor);
        this.UnSelect.gameObject.SetActive(false);
        this.Delete.gameObject.SetActive(isEditor);
    }


    /// <summary>
    /// Pushes the all-select flag and the shared selection list to every item of every built cell.
    /// </summary>
    private void ChangeSelectedState()
    {
        for (int i = 0; i < downloadSerialMarqueeCells.Count; i++)
        {
            if (downloadSerialMarqueeCells[i] != null)
            {
                for (int j = 0; j < downloadSerialMarqueeCells[i].serialVideoMarqueeItems.Count; j++)
                {
                    downloadSerialMarqueeCells[i].serialVideoMarqueeItems[j]
                        ?.ChangeSelectState(isAllSelect, deleteFileDownloadTasks);
                }
            }
        }
    }

    /// <summary>
    /// Cells are updated first, then Select is swapped for UnSelect, and every task is added to the
    /// shared list, skipping any already present.
    /// </summary>
    private void AllSelectBtnClick()
    {
        isAllSelect = true;

        this.ChangeSelectedState();

        this.Select.gameObject.SetActive(false);
        this.UnSelect.gameObject.SetActive(true);
        foreach (var file in DownLoadVideoItem.VideoDownloadTasks)
        {
            if (!deleteFileDownloadTasks.Contains(file))
            {
                deleteFileDownloadTasks.Add(file);
            }
        }
    }

    private void CancelSelectBtnClick()
    {
        isAllSelect = false;
        // The list is cleared before the cells are updated, so they receive an empty selection
        // along with the false flag.
        deleteFileDownloadTasks.Clear();
        this.ChangeSelectedState();
        this.Select.gameObject.SetActive(true);
        this.UnSelect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Deletes each selected download and, when logged in, removes this user's playMode history row
    /// for its contId.
    /// </summary>
    private void DeleteDownLoadList()
    {
        if (deleteFileDownloadTasks != null)
        {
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
    /// Once no tasks remain, leaves edit mode and hides all three buttons. While editing with
    /// nothing selected it shows Select. Delete is clickable only in edit mode with at least one
    /// selection.
    /// </summary>
    private void CheckDeleteList()
    {
        List<FileDownloadTask> list = this.DownLoadVideoItem.VideoDownloadTasks;
        Debug.LogError("CheckDeleteList: " + list.Count);

        if (list == null || list.Count == 0)
        {
            isEditor = false;
            for (int i = 0; i < downloadSerialMarqueeCells.Count; i++)
            {
                if (downloadSerialMarqueeCells[i] != null)
                {
                    for (int j = 0; j < downloadSerialMarqueeCells[i].serialVideoMarqueeItems.Count; j++)
                    {
                        downloadSerialMarqueeCells[i].serialVideoMarqueeItems[j]?.ChangeEditoState(isEditor);
                        downloadSerialMarqueeCells[i].serialVideoMarqueeItems[j].deleteToggle.isOn = false;
                    }
                }
            }

            this.UnSelect.gameObject.SetActive(false);
            this.Select.gameObject.SetActive(false);
            this.Delete.gameObject.SetActive(false);
        }


        if (isEditor && deleteFileDownloadTasks != null && deleteFileDownloadTasks.Count == 0)
        {
            this.Select.gameObject.SetActive(true);
        }

        this.Delete.interactable = deleteFileDownloadTasks.Count > 0 && isEditor;


    }
}
