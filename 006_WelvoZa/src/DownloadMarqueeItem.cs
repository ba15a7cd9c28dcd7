/*
 * Shows one downloaded or downloading video in the list and controls its first FileDownloadTask.
 * SetData paints the name, thumbnail, progress text and which of pause, resume or play is visible,
 * and FileDownloadManager events keep that display current while the object is enabled. Start
 * wires the buttons once: pause and resume forward to the manager, delete asks for confirmation
 * before removing the task and its play-mode history, and play reads the saved position from
 * history and hands a configured VideoSourceAdapter to the theatre page. Hovering scrolls a long
 * name as a marquee. Every task lookup uses only the first entry of Data.VideoDownloadTasks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IxvoRa.Class;

public class DownloadMarqueeItem : DownLoadVideoItemBase, IPointerDownHandler, IPointerUpHandler
{
    public Toggle EditorToggle;
    public RawImage pictureImage;
    public Text videoNameText;
    public Text downloadText;
    public Button deleteButton;
    public Button pauseButton;
    public Button rusumeButton;
    public Button playButton;
    public RectTransform videoNameMask;
    public PlayModeEnum playMode;
    public PlayTypeEnum playType;
    /// <summary>
    /// Assigned by the owning cell; fired only when a live state event reports the task as loaded,
    /// not when SetData finds it already loaded.
    /// </summary>
    public System.Action DownloadTaskComplete;

    private StatisticBusiness statisticBusiness;

    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;
    private TheatreBusiness theatreBusiness;

    private Action<FileDownloadTask> onItemClick;
    private Action<bool, DownLoadVideoItem> onSelectedClick;

    /// <summary>
    /// Business objects are fetched lazily and kept, and each listener is added once here; the
    /// button lambdas read Data when clicked, so later SetData calls are picked up without
    /// rewiring.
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
        if (theatreBusiness == null)
        {
            theatreBusiness = Singleton<BusinessManager>.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness);
        }
        // Toggling shows or hides the delete button and moves the toggle: on gives a white image
        // at x 0, off gives a clear image at x 60.
        deleteToggle.onValueChanged.AddListener(p =>
        {
            deleteButton.gameObject.SetActive(p);
            deleteToggle.GetComponent<Image>().color = p ? Color.white : Color.clear;
            deleteToggle.GetComponent<RectTransform>().anchoredPosition = p ? Vector2.right * 0 : Vector2.right * 60;
        });
        deleteButton.onClick.AddListener(() =>
        {
            // Deletion is deferred to IsDelete, passed to the dialog as a callback.
            Singleton<WindowManager>.Instance.ShowDialogDouble(@"是否删除缓存视频", IsDelete, null, "是", "否");
        });
        pauseButton.onClick.AddListener(() =>
        {
            if (Data == null) { return; }
            Singleton<FileDownloadManager>.Instance.PauseDownload(Data.VideoDownloadTasks.First());
        });
        rusumeButton.onClick.AddListener(() =>
        {
            if (Data == null) { return; }
            Singleton<FileDownloadManager>.Instance.ResumeDownload(Data.VideoDownloadTasks.First());
        });
        playButton.onClick.AddListener(() =>
        {
            if (Data == null) { return; }
            // Defaults to 0 so playback starts at the beginning when the user is logged out or no
            // history row exists.
            float seeKTime = 0;
            if (loginBusiness.IsLogin)
            {
                var userId = loginBusiness.SecondaryToken.userInfo.userId;
                var contId = Data.VideoDownloadTasks.First().contId;

                // The history lookup runs a second time to get the value to parse; the stored text
                // must parse as a float or float.Parse throws.
                if (historyBusiness.SeletDataSql(userId, "contId", contId, "history") != null)
                {
                    seeKTime = float.Parse(historyBusiness.SeletDataSql(userId, "contId", contId, "history"));
                }


            }
            UnityEngine.Debug.Log($"play download video：{Data.VideoDownloadTasks.First().name}{Data.VideoDownloadTasks.First().contId}  {seeKTime}");

            // The cast binds before the multiplication, so the seek time is truncated to whole
            // seconds and then scaled: 42.9 becomes 42 and then 42000.
            VideoSourceAdapter.Create()
                .SetMode(playMode)
                .SetPlayType(playType)
                .SetContId(Data.VideoDownloadTasks.First().contId)
                .SetName(Data.VideoDownloadTasks.First().name)
                .SetAssetId(Data.VideoDownloadTasks.First().assetId)
                .SetIsTV(Data.VideoDownloadTasks.First().isTV)
                .SetSourceEnum(PlaySourceEnum.Download)
                .SetUrl(Data.VideoDownloadTasks.First().videoPath)
                .SetSeekTime((int)seeKTime * 1000)
                .Save();

            Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);

        });
        // Putting the toggle in the parent's ToggleGroup keeps at most one row's delete toggle on
        // at a time.
        deleteToggle.group = this.GetComponentInParent<ToggleGroup>();

        if (statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
    }

    /// <summary>
    /// Subscriptions are added here and removed in OnDisable, so hidden rows stop reacting to
    /// download updates and a re-enabled row does not subscribe twice.
    /// </summary>
    private void OnEnable()
    {
        Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent += TaskStateChangedEvent;
        Singleton<FileDownloadManager>.Instance.TaskProcessChangedEvent += TaskProcessChangedEvent;
    }

    private void OnDisable()
    {
        Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent -= TaskStateChangedEvent;
        Singleton<FileDownloadManager>.Instance.TaskProcessChangedEvent -= TaskProcessChangedEvent;
    }

    /// <summary>
    /// A null item hides the row and returns early, leaving the previous name and picture in place.
    /// </summary>
    public override void SetData(DownLoadVideoItem data)
    {
        Data = data;

        if (Data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
        // The thumbnail arrives through a callback, so the texture may be set after this method
        // returns.
        Singleton<FileDownloadManager>.Instance.GetPicture(data.VideoDownloadTasks.First(), p =>
        {
            pictureImage.texture = p;
        });
        videoNameText.text = data.Name;
        // Records the name's resting position and its pixel width before any scrolling, for OnExit
        // and NameMove to use.
        oldPos = videoNameText.GetComponent<RectTransform>().localPosition;
        texLength = CalculateLengthOfText(videoNameText.text, videoNameText);
        // Only the first task's state decides the buttons: paused and error offer resume,
        // not-started and loading offer pause, loaded offers play, deleted offers none.
        switch (data.VideoDownloadTasks.First().state)
        {
            case FileDownloadState.pause:
                {
                    downloadText.text = string.Format(@"<color=#00F1FF>已暂停  {0}%</color>", data.VideoDownloadTasks.First().progress);
                    rusumeButton.gameObject.SetActive(true);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(false);
                }
                break;
            case FileDownloadState.tobeload:
                {
                    downloadText.text = string.Format(@"<color=#00F1FF>未开始  {0}%</color>", data.VideoDownloadTasks.First().progress);
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(true);
                    playButton.gameObject.SetActive(false);
                }
                break;
            case FileDownloadState.loading:
                {
                    downloadText.text = string.Format(@"<color=#00F1FF>正在下载  {0}%</color>", data.VideoDownloadTasks.First().progress);
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(true);
                    playButton.gameObject.SetActive(false);
                }
                break;
            case FileDownloadState.loaded:
                {
                    // A loaded task always reads 100 here, regardless of its stored progress.
                    downloadText.text = string.Format(@"<color=#A8A8A8>下载完成  {0}%</color>", 100);
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(true);
                }
                break;
            case FileDownloadState.deleted:
                {
                    downloadText.text = "<color=#FF0000>已删除</color>";
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(false);
                    // A deleted row has its delete toggle switched off and its image no longer
                    // takes raycasts.
                    deleteToggle.isOn = false;
                    deleteToggle.GetComponent<Image>().raycastTarget = false;
                }
                break;
            case FileDownloadState.error:
                {
                    downloadText.text = "<color=#FF0000>下载出错</color>";
                    rusumeButton.gameObject.SetActive(true);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Left empty; Unity delivers pointer-up only to an object that also handles pointer-down, so
    /// this must stay for OnPointerUp to fire.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public void SetOnItemClick(System.Action<FileDownloadTask> onItemClick)
    {
        this.onItemClick = onItemClick;
    }
    public void SetOnSelectedClick(System.Action<bool, DownLoadVideoItem> onselectedClick)
    {
        onSelectedClick = onselectedClick;
        // The toggle reports its new value together with Data as it is when the value changes.
        EditorToggle.onValueChanged.AddListener(b =>
        {
            onSelectedClick(b, Data);
        });
    }

    private void TaskStateChangedEvent(FileDownloadTask data)
    {
        // Events about any task other than this row's first task are ignored.
        if (Data.VideoDownloadTasks.First() != data)
        {
            return;
        }
        // Mirrors the switch in SetData, except that loaded also fires the completion callback and
        // error appends failReason.
        switch (data.state)
        {
            case FileDownloadState.pause:
                {
                    downloadText.text = string.Format(@"<color=#00F1FF>已暂停  {0}%</color>", data.progress);
                    rusumeButton.gameObject.SetActive(true);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(false);
                }
                break;
            case FileDownloadState.tobeload:
                {
                    downloadText.text = string.Format(@"<color=#00F1FF>未开始  {0}%</color>", data.progress);
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(true);
                    playButton.gameObject.SetActive(false);
                }
                break;
            case FileDownloadState.loading:
                {
                    downloadText.text = string.Format(@"<color=#00F1FF>正在下载  {0}%</color>", data.progress);
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(true);
                    playButton.gameObject.SetActive(false);
                }
                break;
            case FileDownloadState.loaded:
                {
                    downloadText.text = string.Format(@"<color=#A8A8A8>下载完成  {0}%</color>", 100);
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(true);
                    DownLoadTaskComplete();
                }
                break;
            case FileDownloadState.deleted:
                {
                    downloadText.text = string.Format("<color=#FF0000>已删除</color>");
                    rusumeButton.gameObject.SetActive(false);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(false);
                    deleteToggle.isOn = false;
                    deleteToggle.GetComponent<Image>().raycastTarget = false;
                }
                break;
            case FileDownloadState.error:
                {
                    downloadText.text = string.Format("<color=#FF0000>下载出错  {0}</color>", data.failReason);
                    rusumeButton.gameObject.SetActive(true);
                    pauseButton.gameObject.SetActive(false);
                    playButton.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    private void DownLoadTaskComplete()
    {
        DownloadTaskComplete?.Invoke();
    }

    /// <summary>
    /// 改变编辑状态
    /// </summary>
    public override void ChangeEditoState(bool isEditor)
    {
        EditorToggle.gameObject.SetActive(isEditor);
    }


    /// <summary>
    /// Select-all forces the box on; otherwise the box is on only if this row's first task is in
    /// the list, and a null list leaves it unchanged.
    /// </summary>
    public override void ChangeSelectState(bool ison, List<FileDownloadTask> list = null)
    {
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

    /// <summary>
    /// Progress events only rewrite the text; button visibility stays as the last state event left
    /// it.
    /// </summary>
    private void TaskProcessChangedEvent(FileDownloadTask data) // 正在下载中
    {
        if (data != Data.VideoDownloadTasks.First())
        {
            return;
        }
        downloadText.text = string.Format(@"<color=#00F1FF>正在下载  {0}%</color>", data.progress);
    }

    /// <summary>
    /// Removes the first task through the manager, and for a logged-in user also deletes its
    /// playMode history row keyed by contId.
    /// </summary>
    private void IsDelete()
    {
        if (Data == null)
        {
            return;
        }
        Singleton<FileDownloadManager>.Instance.DeleteDownload(Data.VideoDownloadTasks.First());
        if (loginBusiness.IsLogin)
        {
            var userId = loginBusiness.SecondaryToken.userInfo.userId;
            var contId = Data.VideoDownloadTasks.First().contId;
            historyBusiness.DeleteDataSql(userId, "contId", contId, "playMode");
        }
    }

    /// <summary>
    /// Releasing a press on the row reports its first task to the click handler set by the cell.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onItemClick != null)
        {
            onItemClick(Data.VideoDownloadTasks.First());
        }
    }

    #region 视频名称移动


    int texLength;
    bool isEnter;
    private Vector3 oldPos;

    /// <summary>
    /// Names narrower than 300 do not scroll; wider ones start NameMove by name, so OnExit can stop
    /// it by the same name.
    /// </summary>
    public void OnEnter()
    {
        Debug.Log(texLength);
        if (texLength < 300)
        {
            return;
        }
        isEnter = true;
        StartCoroutine("NameMove");
    }

    public void OnExit()
    {
        if (texLength < 300)
        {
            return;
        }
        isEnter = false;
        StopCoroutine("NameMove");
        // Stopping alone would leave the name mid-scroll, so its recorded position is restored.
        videoNameText.GetComponent<RectTransform>().localPosition = oldPos;
    }


    /// <summary>
    /// Sums each character's advance width at the Text's size and style; the characters are
    /// requested into the font texture first so GetCharacterInfo has data for them.
    /// </summary>
    private int CalculateLengthOfText(string message, Text tex)
    {
        int totalLength = 0;

        Font myFont = tex.font;
        myFont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        char[] arr = message.ToCharArray();

        foreach (char c in arr)
        {
            myFont.GetCharacterInfo(c, out characterInfo, tex.fontSize);
            totalLength += characterInfo.advance;
        }

        return totalLength;
    }

    /// <summary>
    /// Every 0.05 seconds the name shifts left by Time.deltaTime; once it has moved more than its
    /// width past the start it jumps to 300 right of the start. With width 420 and start x 0, it
    /// wraps when x drops below -420 and reappears at x 300.
    /// </summary>
    private IEnumerator NameMove()
    {
        while (isEnter)
        {
            videoNameText.GetComponent<RectTransform>().Translate(-Vector3.right * Time.deltaTime);

            yield return new WaitForSeconds(0.05f);
            if (videoNameText.GetComponent<RectTransform>().localPosition.x < oldPos.x - texLength)
            {
                videoNameText.GetComponent<RectTransform>().localPosition = oldPos + new Vector3(300, 0, 0);
            }

        }


    }




    #endregion




}
