/*
 * Shows one downloaded title in the download list: a thumbnail from its first task, its name and
 * an episode count, plus an edit-mode checkbox. SetData fills the view and subscribes to the
 * download manager's task-state event, and each state change for one of the group's tasks drops
 * that task and updates the count. Clicks and the delete toggle pass the whole group to the
 * callback set through SetOnItemClick. The edit checkbox reports its state through
 * SetOnSelectedClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using IxvoRa.Class;

/// <summary>
/// 下载视频，单个选集 item
/// </summary>
public class DownloadSerialVideoMarqueeItem : DownLoadVideoItemBase, IPointerUpHandler
{
    public UnityEngine.UI.Toggle EditorToggle;
    public UnityEngine.UI.RawImage pictureImage;
    public UnityEngine.UI.Text videoNameText;
    public UnityEngine.UI.Text downloadText;
    public RectTransform videoNameMask;


    public PlayModeEnum playMode;
    public PlayTypeEnum playType;

    private StatisticBusiness statisticBusiness;
    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;




    private Action<DownLoadVideoItem> onItemClick;
    private Action<bool, DownLoadVideoItem> onSelectedClick;

    /// <summary>
    /// Business lookups happen lazily here. The delete toggle joins the nearest parent ToggleGroup,
    /// and turning it on opens the group the same way a click does, but only while the group still
    /// holds tasks.
    /// </summary>
    private void Start()
    {
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }

        if (statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        deleteToggle.group = GetComponentInParent<UnityEngine.UI.ToggleGroup>();
        deleteToggle.onValueChanged.AddListener(b =>
        {
            if (b && Data.Count > 0)
            {
                onItemClick(Data);
            }
        });
    }

    /// <summary>
    /// Releasing the pointer over the item opens the group, unless no callback is set or Count has
    /// reached zero.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onItemClick != null && Data.Count > 0)
        {
            onItemClick(Data);
        }
    }

    /// <summary>
    /// A null group hides the item and clears Data. Otherwise the task list must hold at least one
    /// task, because First() throws on an empty sequence.
    /// </summary>
    public override void SetData(DownLoadVideoItem data)
    {
        if (data == null)
        {
            gameObject.SetActive(false);
            Data = data;
            return;
        }
        Data = data;
        gameObject.SetActive(true);

        // ---------下载视频图片（第一张）------------
        Singleton<FileDownloadManager>.Instance.GetPicture(data.VideoDownloadTasks.First(), p =>
        {
            pictureImage.texture = p;

        });

        videoNameText.text = data.Name;

        downloadText.text = $"已下载{data.VideoDownloadTasks.Count}集";

        // The handler is added once per task, so subscriptions match the remaining tasks: the
        // handler removes one per dropped task, and OnDisable removes one per task still held.
        foreach (var downLoadVideo in Data.VideoDownloadTasks)
        {
            Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent += TaskStateChangedEvent;
        }
    }

    public void OnDisable()
    {
        if (Data == null)
        {
            return;
        }
        foreach (var downLoadVideo in Data.VideoDownloadTasks)
        {
            Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent -= TaskStateChangedEvent;
        }
    }

    /// <summary>
    /// Any state change of a task in this group counts as its removal. For example, Count 3 becomes
    /// 2 and the label reads 2 downloaded episodes; at 0 it turns into a red deleted label.
    /// </summary>
    private void TaskStateChangedEvent(FileDownloadTask data)
    {
        if (Data.Count > 0 && Data.VideoDownloadTasks.Contains(data))
        {
            Data.Count--;
            Debug.LogError($"TaskStateChangedEvent: {Data.Count}");
            Data.VideoDownloadTasks.Remove(data);
            Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent -= TaskStateChangedEvent;
            downloadText.text = $"已下载{Data.Count}集";
            if (Data.Count == 0)
            {
                downloadText.text = $"<color=#FF0000>已删除</color>";
            }
        }
    }

    /// <summary>
    /// 选集点击回调
    /// </summary>
    /// <param name="onselectedClick"></param>
    public void SetOnSelectedClick(Action<bool, DownLoadVideoItem> onselectedClick)
    {
        this.onSelectedClick = onselectedClick;
        // Each call adds another listener, and the lambda reads the onSelectedClick field, not the
        // parameter.
        EditorToggle.onValueChanged.AddListener(b =>
        {
            onSelectedClick(b, Data);
        });
    }

    /// <summary>
    /// 详情点击回调
    /// </summary>
    /// <param name="onItemClick"></param>
    public void SetOnItemClick(Action<DownLoadVideoItem> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    /// <summary>
    /// 编辑状态图标变化
    /// </summary>
    /// <param name="isEditor"></param>
    public override void ChangeEditoState(bool isEditor)
    {
        EditorToggle.gameObject.SetActive(isEditor);
    }

    /// <summary>
    /// 编辑选择视频状态变化
    /// </summary>
    /// <param name="ison"></param>
    public override void ChangeSelectState(bool ison, List<FileDownloadTask> list = null)
    {
        // Select-all forces the checkbox on. Otherwise the checkbox is on only when the group's
        // first task is in the given list; a null list or null Data leaves it unchanged.
        if (ison)
        {
            EditorToggle.isOn = ison;
        }
        else
        {
            if (list != null && Data != null)
            {
                EditorToggle.isOn = list.Contains(Data.VideoDownloadTasks.First());
            }
        }
    }
}
