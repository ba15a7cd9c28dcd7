using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IxvoRa.Class;

// Token: 0x02000173 RID: 371
public class VideoEpisodeItem : UI_GroupButtonItem<IndexSeriesData>, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    // Token: 0x040009A5 RID: 2469
    public Text episodeText;

    // Token: 0x040009A6 RID: 2470
    public Image vipIcon;

    // Token: 0x040009A7 RID: 2471
    public Image freeLimitIcon;

    // Token: 0x040009A8 RID: 2472
    public Image useTicketIcon;

    // Token: 0x040009A9 RID: 2473
    public Image enterImg;

    // Token: 0x040009AA RID: 2474
    public Image highlightImg;

    // Token: 0x040009AB RID: 2475
    public Image prevueImg;

    // Token: 0x040009AC RID: 2476
    public Image downedIma;

    // Token: 0x040009AD RID: 2477
    public Toggle downingToggle;//下载勾选


    // Token: 0x040009AE RID: 2478
    public Button ItemBtn;

    private TheatreBusiness theatreBusiness;


    public override void SetData(IndexSeriesData data)
    {
        // The business is looked up once and kept, since SetData can run many times on a reused
        // item.
        if (theatreBusiness == null)
        {
            theatreBusiness = Singleton<BusinessManager>.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness);
        }
        base.SetData(data);
        // Index is zero based, so the first episode shows as 1.
        this.episodeText.text = (data.index + 1).ToString();
        string tip_code = data.seriesData.tip_code;
        // Every badge is switched off first, then only the badge matching tip_code is switched on.
        this.vipIcon.gameObject.SetActive(false);
        this.freeLimitIcon.gameObject.SetActive(false);
        this.useTicketIcon.gameObject.SetActive(false);
        this.prevueImg.gameObject.SetActive(false);
        if (tip_code != null)
        {
            switch (tip_code)
            {
                case "VIP":
                    this.vipIcon.gameObject.SetActive(true);
                    break;
                case "FREE_LIMIT":
                    this.freeLimitIcon.gameObject.SetActive(true);
                    break;
                case "USE_TICKET":
                    this.useTicketIcon.gameObject.SetActive(true);
                    break;
                case "PREVUE":
                    this.prevueImg.gameObject.SetActive(true);
                    break;
            }
        }

        // Each subscription is removed before it is added, so a reused item keeps only one handler.
        theatreBusiness.IsDown -= SetToggle;
        theatreBusiness.IsDown += SetToggle;
        ItemBtn.onClick.RemoveListener(OnItemClick);
        ItemBtn.onClick.AddListener(OnItemClick);
        FileDownloadManager.Instance.TaskStateChangedEvent -= OnDownloadstate;
        FileDownloadManager.Instance.TaskStateChangedEvent += OnDownloadstate;
    }

    // Token: 0x06001251 RID: 4689 RVA: 0x000597F4 File Offset: 0x000579F4
    public override void HideHighLightBtn()
    {
        this.highlightImg.gameObject.SetActive(false);
    }

    // Token: 0x06001252 RID: 4690 RVA: 0x00059807 File Offset: 0x00057A07
    public override void ShowHightLightButton()
    {
        this.highlightImg.gameObject.SetActive(true);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.enterImg.gameObject.SetActive(true);
    }

    // Token: 0x06001254 RID: 4692 RVA: 0x0005982C File Offset: 0x00057A2C
    public void OnPointerExit(PointerEventData eventData)
    {
        this.enterImg.gameObject.SetActive(false);
    }

    // Token: 0x06001255 RID: 4693 RVA: 0x0005982C File Offset: 0x00057A2C
    private void OnDisable()
    {
        this.enterImg.gameObject.SetActive(false);
    }

    // Token: 0x06001257 RID: 4695 RVA: 0x0005982C File Offset: 0x00057A2C
    private void OnDestroy()
    {
        theatreBusiness.IsDown -= SetToggle;
        FileDownloadManager.Instance.TaskStateChangedEvent -= OnDownloadstate;
        ItemBtn.onClick.RemoveListener(OnItemClick);

    }

    private void SetToggle(bool b)
    {
        // Returns early when no toggle is wired, so items without download selection ignore the
        // mode change.
        if (!downingToggle) return;
        downingToggle.gameObject.SetActive(b);
        SetItemDownTip(data);
        // Old listeners are cleared first so a repeat call leaves only one handler bound to the
        // current data.
        downingToggle.onValueChanged.RemoveAllListeners();
        downingToggle.onValueChanged.AddListener(delegate (bool isScelset)
        {
            theatreBusiness.ToggleClick?.Invoke(isScelset, data, OnClickCallback,OnFailloadVideo);
        });
    }

    /// <summary>
    /// 监听当前下载状态
    /// </summary>
    /// <param name="task"></param>
    private void OnDownloadstate(FileDownloadTask task)
    {
        // Tasks are matched to this episode by series name, so two episodes with the same name
        // react to each other's task.
        if (task == null || data == null || data.seriesData == null || task.name != data.seriesData.name) return;

        switch (task.state)
        {
            case FileDownloadState.loaded:
                downedIma.gameObject.SetActive(true);
                if (!downingToggle) break;
                // Once loaded, the toggle is unticked and locked so it cannot be picked for
                // download again.
                downingToggle.interactable = false;
                downingToggle.isOn = false;
                break;
            case FileDownloadState.deleted:
                if (!downingToggle) break;
                downingToggle.isOn = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置下载 tip 状态
    /// </summary>
    /// <param name="data"></param>
    private void SetItemDownTip(IndexSeriesData data)
    {
        // Outside download mode the downloaded badge is hidden and nothing else changes.
        if (!downingToggle.gameObject.activeSelf)
        {
            downedIma.gameObject.SetActive(false);
            return;
        }

        //判断当前是否已经下载完
        if (data.seriesData.checkVideo == CheckVideoExist.Downed)
        {
            downedIma.gameObject.SetActive(true);
            downingToggle.interactable = false;
            // A finished episode hides its toggle and shows the downloaded badge in its place.
            downingToggle.gameObject.SetActive(false);
            downingToggle.isOn = false;
        }
        //如果是正在下载中，则 toggle被选中
        else if (data.seriesData.checkVideo == CheckVideoExist.Downing)
        {
            downingToggle.isOn = true;
        }
    }

    void OnClickCallback(bool b)
    {
        // The business reports through this whether the toggle may be pressed again.
        downingToggle.interactable = b;
    }

    void OnFailloadVideo(string code) {
        // On failure the toggle is unticked and unlocked so the user can retry, then the code goes
        // to the business.
        downingToggle.isOn = false;
        downingToggle.interactable = true;
        theatreBusiness.OnFailloadVideo(code);
    }

    private void OnItemClick()
    {
        // A click does anything only when the downloaded badge is showing.
        if (!downedIma.gameObject.activeSelf)
        {
            return;
        }
        theatreBusiness.ItemCallBack?.Invoke(data);
    }
}
