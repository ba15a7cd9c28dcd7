/*
 * Shows one downloaded video in a marquee cell and lets the user play, pause, resume, select or
 * delete it. Start fetches the business objects, binds the buttons and subscribes to
 * FileDownloadManager's task-state event, which OnDestroy removes again. SetData and
 * TaskStateChangedEvent both set the status text and buttons from the FileDownloadTask state, so a
 * filled cell follows later changes. Playing reads a saved position from the history table when
 * the user is logged in. Deleting removes the download and, for a logged-in user, its row in the
 * download table. The owner supplies the click and selection callbacks through SetOnItemClick and
 * SetOnSelectedClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using IxvoRa.Class;

public class SerialVideoMarqueeItem : ItemBase<FileDownloadTask>, IPointerUpHandler
{
    public Toggle deleteToggle;
    public Toggle EditorToggle;

    public RawImage pictureImage;
    public Text videoNameText;
    public Text downloadText;
    public Button deleteButton;
    public Button pauseButton;
    public Button rusumeButton;
    public Button playButton;
    public RectTransform videoNameMask;
    /// <summary>
    /// The mode and type used for every playback started from this item.
    /// </summary>
    public PlayModeEnum playMode;
    public PlayTypeEnum playType;

    public Action DownloadTaskComplete;

    /// <summary>
    /// Handed to FileDownloadManager as currentDownLoadVideo on each SetData.
    /// </summary>
    public DownLoadVideoItem DownLoadSerialVideoItem;

    private StatisticBusiness statisticBusiness;
    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;
    private Action<FileDownloadTask> onItemClick;
    private Action<bool,FileDownloadTask> onSelectedClick;
    private void Start()
    {
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        } 
        if (historyBusiness == null) { historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness); }

        deleteToggle.onValueChanged.AddListener((p) =>
        {
            deleteButton.gameObject.SetActive(p);
            deleteToggle.GetComponent<Image>().color = p ? Color.white : Color.clear;
            // A selected toggle sits at x 10 with a white image; an unselected one moves to x 40
            // and turns clear.
            deleteToggle.GetComponent<RectTransform>().anchoredPosition = p ? Vector2.right * 10 : Vector2.right * 40;
        });
        deleteButton.onClick.AddListener(() => { Singleton<WindowManager>.Instance.ShowDialogDouble("是否删除缓存视频", IsDelete, null, "是", "否"); });

        pauseButton.onClick.AddListener(() => { if (Data == null) { return; } Singleton<FileDownloadManager>.Instance.PauseDownload(Data); });

        rusumeButton.onClick.AddListener(() => { if (Data == null) { return; } Singleton<FileDownloadManager>.Instance.ResumeDownload(Data); });

        playButton.onClick.AddListener(() =>
        {
            if (Data == null) { return; }
            float lastTime = 0f;
            if (loginBusiness.IsLogin)
            {
                string userId = loginBusiness.SecondaryToken.userInfo.userId;
                string contId = Data.contId;
                // Looks up the value by user and contId in the "history" table; when the lookup
                // returns null, lastTime stays 0.
                if (historyBusiness.SeletDataSql(userId, "contId", contId, "history") != null)
                {
                    lastTime = float.Parse(historyBusiness.SeletDataSql(userId, "contId", contId, "history"));
                }
            }

            Debug.Log("play download video：" + Data.name+ Data.contId + "  " + lastTime);

          // The cast applies before the multiplication, so a saved 12.7 seeks to 12000.
          VideoSourceAdapter.Create().SetMode(playMode).SetPlayType(playType).SetContId(Data.contId).SetName(Data.name).SetAssetId(Data.assetId).SetIsTV(Data.isTV).SetSourceEnum(PlaySourceEnum.Download).SetUrl(Data.videoPath).SetSeekTime((int)lastTime*1000).Save();
          Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
        });
        deleteToggle.group = GetComponentInParent<ToggleGroup>();

        if (statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        // C# events hold their handlers, so without the unsubscribe in OnDestroy the manager would
        // keep calling this destroyed item.
        Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent += TaskStateChangedEvent;
    }

    private void OnDestroy()
    {
        Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent -= TaskStateChangedEvent;
    }

    public override void SetData(FileDownloadTask data)
    {
        Data = data;
        Debug.LogError("SerialVideoMarqueeItem: "+(data == null ? "null" : data.state.ToString()));
        // A null task hides the item and returns before any of its fields is read.
        if (Data == null) {gameObject.SetActive(false); return;} else { gameObject.SetActive(true); }

        Singleton<FileDownloadManager>.Instance.GetPicture(data, (p) => { pictureImage.texture = p; });

        videoNameText.text = data.name;
        // Only the loaded and deleted states change the text and buttons; any other state keeps
        // what the item showed before.
        switch (data.state)
        {
            case FileDownloadState.loaded:
              downloadText.text =  string.Format("<color=#A8A8A8>下载完成</color>", 100);
                rusumeButton.gameObject.SetActive(false);
                pauseButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(true);
                break;
            case FileDownloadState.deleted:
                downloadText.text = "<color=#FF0000>已删除</color>";
                rusumeButton.gameObject.SetActive(false);
                pauseButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(false);
                deleteToggle.isOn = false;
                // A deleted entry's toggle stops receiving pointer raycasts, so it cannot be
                // picked again.
                deleteToggle.GetComponent<Image>().raycastTarget = false;
                break;
        }
    Debug.Log("DownLoadSerialVideoItem +"+this.DownLoadSerialVideoItem.Name);
        // Each SetData overwrites the manager's current item, so the item filled last wins.
        Singleton<FileDownloadManager>.Instance.currentDownLoadVideo = this.DownLoadSerialVideoItem;

 }
       


    public void SetOnItemClick(Action<FileDownloadTask> onItemClick)
    {
        this.onItemClick = onItemClick;
    }
    
    public void SetOnSelectedClick(Action<bool,FileDownloadTask> onselectedClick)
    {
        this.onSelectedClick = onselectedClick;
        // Each EditorToggle change is forwarded with the Data the item holds at that moment.
        EditorToggle.onValueChanged.AddListener((bool b) =>
        {
            onSelectedClick.Invoke(b,Data);
        });
    }
    
    private void TaskStateChangedEvent(FileDownloadTask data)
    {
        // The event fires for every task; only this item's own task is handled.
        if (Data != data) { return; }
        switch (data.state)
        {
            case FileDownloadState.loaded:
                // Here the text carries the percentage and reads "下载完成 100%".
                downloadText.text = String.Format("<color=#A8A8A8>下载完成  {0}%</color>", 100);
                rusumeButton.gameObject.SetActive(false);
                pauseButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(true);
                break;
            case FileDownloadState.deleted:
                downloadText.text = String.Format("<color=#FF0000>已删除</color>");
                rusumeButton.gameObject.SetActive(false);
                pauseButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(false);
                deleteToggle.isOn = false;
                deleteToggle.GetComponent<Image>().raycastTarget = false;
                break;
        }
     
    }
    
    /// <summary>
    /// 改变编辑状态
    /// </summary>
    public void ChangeEditoState(bool isEditor)
    {
        EditorToggle.gameObject.SetActive(isEditor);
    }

    /// <summary>
    /// 是否全选
    /// </summary>
    public void ChangeSelectState(bool ison ,List<FileDownloadTask> list = null)
    {
        // Select-all forces the toggle on. Deselecting with a list sets each item by whether its
        // task is in that list, and false with no list leaves the toggle unchanged.
        if (ison)
        {
            EditorToggle.isOn = ison;
            return;
        }
        if (list != null && Data != null)
        {
            EditorToggle.isOn = list.Contains(Data);
        }
    }

    private void IsDelete()
    {
        if (Data == null) { return; }
        // The download is removed whether or not the user is logged in; the database row is
        // removed only for a logged-in user.
        Singleton<FileDownloadManager>.Instance.DeleteDownload(Data);
        if (loginBusiness.IsLogin == true)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;
            string contId = Data.contId;
            historyBusiness.DeleteDataSql(userId, "contId", contId, "download");
        }
        
    }
    /// <summary>
    /// A pointer release anywhere on the item counts as a click, and nothing happens until
    /// SetOnItemClick has been called.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onItemClick != null)
        {
            onItemClick(Data);
        }
    }
}
