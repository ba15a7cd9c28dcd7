/*
 * Drives a video detail panel with two menu tabs, description and episode selection, plus a
 * download mode. Init subscribes to TheatreBusiness and FileDownloadManager events and button
 * clicks, and Release removes them, so the two must be paired. SetContentInfoData or
 * SetDownloadContentInfoData resets the page and builds the episode-range buttons. Picking a range
 * lists that range's episodes, and picking an episode is passed out through OnEpisodeClick.
 * Download toggles arrive through TheatreBusiness.ToggleClick and start with the bitrate chosen in
 * the rate group, while the in-progress count follows FileDownloadManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class VideoDetailPage : MonoBehaviour
{
    /// <summary>
    /// Episodes per range page: episode index n falls on page n / 36 at offset n % 36.
    /// </summary>
    public const int ITEM_PER_PAGE = 36;
    public VideoDetailMenuGroup videoDetailMenuGroup;
    public VideoEpisodeGroup videoEpisodeGroup;
    public VideoEpisodeRangeGroup videoEpisodeRangeGroup;
    public Button selectEpisodeButton;
    public Button downloadButton;
    public Text titleText;
    public Text otherText;
    public Text outLineTitleText;
    public Text outLineText;
    public GameObject detailFrame;
    public GameObject selectEpisodeFrame;
    public GameObject videoDetailMenuFrame;
    public Button moreContentBtn;
    public Button closeMoreContentBtn;
    public Text moreContentText;
    public GameObject moreContentFrame;
    public Button myDownloadBtn;
    public Text downloadNumText;
    public VideoDownloadRateGroup videoDownloadRateGroup;
    /// <summary>
    /// Bitrate type passed to OnStartDownVideo, held as the enum's integer value in string form;
    /// SetDownRateGroup sets it first, then rate item clicks replace it.
    /// </summary>
    string currentDownRateType;
    TheatreBusiness theatreBusiness;
    /// <summary>
    /// Count shown in downloadNumText, seeded from FileDownloadsCount in Init and then moved by
    /// deltas in GetDowningNum.
    /// </summary>
    private int currentDowningNum;
    /// <summary>
    /// Written only by OnIslogin and read by the download button handler.
    /// </summary>
    bool isLogin = false;
    /// <summary>
    /// The bool is false for episodes picked in normal mode and true in download mode.
    /// </summary>
    public Action<SeriesData, bool> OnEpisodeClick { get; set; }
    public Action<string> OnDownloadButtonClick { get; set; }
    public Action ToMyVideoClick { get; set; }
    public Action<string, IndexSeriesData, Action<string>> OnStartDownVideo { get; set; }
    private List<VideoDetailEnum> menuList = new List<VideoDetailEnum>{
        VideoDetailEnum.detail,
        VideoDetailEnum.selectEpisode,
    };
    // 初始化
    public void Init()
    {
        // The business object is looked up once and reused, so a later Init after Release
        // subscribes on the same instance.
        if (theatreBusiness == null)
        {
            theatreBusiness = BusinessManager.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness);
        }
        theatreBusiness.OnGetEpisodeIndex += OnGetEpisodeIndex;
        videoDetailMenuGroup.Init(menuList, OnClickDetailMenuItem);
        moreContentBtn.onClick.AddListener(OnShowMoreContent);
        closeMoreContentBtn.onClick.AddListener(OnHideMoreContent);
        downloadButton.onClick.AddListener(OnDownloadButtonClickCallback);
        theatreBusiness.ToggleClick += OnDownEpisodeItem;
        theatreBusiness.ItemCallBack += OnGetItemClick;
        myDownloadBtn.onClick.AddListener(OnMyDownloadClick);
        FileDownloadManager.Instance.GetDowningNum += GetDowningNum;
        currentDowningNum = FileDownloadManager.Instance.FileDownloadsCount();
        downloadNumText.text = currentDowningNum.ToString();
    }
    /// <summary>
    /// Removes what Init added, apart from the menu group setup; each Init adds the handlers again,
    /// so skipping Release between two Inits makes them fire twice.
    /// </summary>
    public void Release()
    {
        theatreBusiness.OnGetEpisodeIndex -= OnGetEpisodeIndex;
        moreContentBtn.onClick.RemoveListener(OnShowMoreContent);
        closeMoreContentBtn.onClick.RemoveListener(OnHideMoreContent);
        downloadButton.onClick.RemoveListener(OnDownloadButtonClickCallback);
        theatreBusiness.ToggleClick -= OnDownEpisodeItem;
        myDownloadBtn.onClick.RemoveListener(OnMyDownloadClick);
        FileDownloadManager.Instance.GetDowningNum -= GetDowningNum;
        theatreBusiness.ItemCallBack -= OnGetItemClick;
    }
    // 设置标题
    void SetTitleText(string titleStr)
    {
        titleText.text = titleStr;
    }
    // 设置小标题
    void SetOtherText(string directorString, string actorString, string contentStyleString, string areaString, string scoreString, string publishTimeString)
    {
        // Only the text before the first space of publishTime is shown, so "X Y" becomes "X"; an
        // empty string stays empty.
        otherText.text = string.Format("导演:{0}\n\n主演:{1}\n\n类型:{2}\n\n上映年份:{3}", directorString, actorString, contentStyleString, publishTimeString.Split(" ".ToCharArray())[0]);
    }
    void SetOutlineTitleText(string titleStr)
    {
        outLineTitleText.text = titleStr + "的剧情简介";
    }
    void SetOutlineText(string detailStr)
    {
        string finalString = string.Empty;
        // Descriptions over 120 characters are cut to their first 120 plus an ellipsis, so a
        // 150-character text shows 120. The full text always goes to the expanded view.
        if (detailStr.Length <= 120)
        {
            finalString = detailStr;
        }
        else
        {
            finalString = detailStr.Substring(0, 120) + "......";
        }
        outLineText.text = finalString;
        moreContentText.text = detailStr;
    }
    // 显示详情页面
    private void ShowDetailPage()
    {
        Debug.Log("WHT Show Detail Page");
        // Tells the business layer the page has left download mode, then hides the download-only
        // controls that OnDownloadButtonClickCallback shows.
        if (theatreBusiness.IsDown != null)
        {
            theatreBusiness.IsDown(false);
        }
        detailFrame.gameObject.SetActive(true);
        selectEpisodeFrame.gameObject.SetActive(false);
        videoDownloadRateGroup.gameObject.SetActive(false);
        myDownloadBtn.gameObject.SetActive(false);
    }

    // 显示选集界面
    private void ShowSelectEpisodePage()
    {
        detailFrame.gameObject.SetActive(false);
        selectEpisodeFrame.gameObject.SetActive(true);
    }

    // 设置数据
    public void SetContentInfoData(ContentInfoData data)
    {
        // Clears the previous item's text and closes open frames first, so nothing stale remains.
        ResetDetailPage();
        Debug.Log("WHT Set Content Info Data");
        SetTitleText(data.name);
        SetOtherText(data.director, data.actor, data.contentStyle, data.area, data.score, data.publishTime);

        SetOutlineTitleText(data.name);
        SetOutlineText(data.detail);
        // Builds the range buttons with the normal-mode handler; SetDownloadContentInfoData does
        // the same with the download handlers.
        videoDetailMenuGroup.SelectDefaultButton();
        videoEpisodeRangeGroup.ClearGroup();
        List<EpisodeRangeData> dataList = theatreBusiness.GetEpisodeRangeData();
        videoEpisodeRangeGroup.InitGroup(dataList, OnClickEpisodeRangeItem);
    }
    /// <summary>
    /// Download-mode variant: selects menu button 1, leaves the text fields empty, and wires ranges
    /// to handlers that pass true to GetIndexSeriesData and CaculateEpisodeIndex.
    /// </summary>
    public void SetDownloadContentInfoData(ContentInfoData data)
    {
        ResetDetailPage();
        videoDetailMenuGroup.SelectDefaultButton(1);
        videoEpisodeRangeGroup.ClearGroup();
        List<EpisodeRangeData> dataList = theatreBusiness.GetEpisodeRangeData();
        videoEpisodeRangeGroup.InitGroup(dataList, OnClickDownEpisodeRangeItem);
    }
    /// <summary>
    /// Integer division already floors, so index 80 gives page 2 (80 / 36), and HardClickByIndex
    /// opens that range.
    /// </summary>
    void OnGetEpisodeIndex(int index)
    {
        // page
        var page = Mathf.FloorToInt(index / ITEM_PER_PAGE);
        var pageIndex = index - (page * ITEM_PER_PAGE);
        Debug.LogFormat("WHT : aaaa {0} {1} {2}", index, page, pageIndex);
        videoEpisodeRangeGroup.HardClickByIndex(page);
    }
    void OnShowMoreContent()
    {
        moreContentBtn.gameObject.SetActive(false);
        closeMoreContentBtn.gameObject.SetActive(true);
        moreContentFrame.gameObject.SetActive(true);
    }

    void OnHideMoreContent()
    {
        moreContentBtn.gameObject.SetActive(true);
        closeMoreContentBtn.gameObject.SetActive(false);
        moreContentFrame.gameObject.SetActive(false);
    }

    // 点击详情页面上的菜单
    private void OnClickDetailMenuItem(VideoDetailEnum data)
    {
        switch (data)
        {
            case VideoDetailEnum.detail:
                ShowDetailPage();
                break;
            case VideoDetailEnum.selectEpisode:
                ShowSelectEpisodePage();
                break;
            default:
                break;
        }
    }
    // 点击集数范围
    private void OnClickEpisodeRangeItem(EpisodeRangeData data)
    {
        videoEpisodeGroup.ClearGroup();
        int index = data.index;
        List<IndexSeriesData> seriesList = theatreBusiness.GetIndexSeriesData(index);
        for (int i = 0; i < seriesList.Count; i++)
        {
            // Each episode is tagged with its local download state, looked up by name, before the
            // items are built.
            CheckVideoExist exisitItem = FileDownloadManager.Instance.OnDownVideoCheck(seriesList[i].seriesData.name);
            seriesList[i].seriesData.checkVideo = exisitItem;
        }
        Debug.Log("WHT OnClickEpisodeRangeItem " + seriesList.Count);
        videoEpisodeGroup.InitGroup(seriesList, OnClickEpisodeItem);
        // Keeps download mode on while the rate group is showing, so switching ranges does not
        // leave it.
        if (videoDownloadRateGroup.gameObject.activeSelf && theatreBusiness.IsDown != null)
        {
            theatreBusiness.IsDown(true);
        }
        int startIndex = theatreBusiness.CaculateEpisodeIndex();
        // Soft-selects the current episode only if it falls in this range: for range 1 and
        // startIndex 40, 36 <= 40 < 72 holds and item 4 is selected.
        if (data.index * ITEM_PER_PAGE <= startIndex && startIndex < (data.index + 1) * ITEM_PER_PAGE)
        {
            videoEpisodeGroup.SoftClickByIndex(startIndex - data.index * ITEM_PER_PAGE);
        }
    }

    private void OnClickDownEpisodeRangeItem(EpisodeRangeData data)
    {
        videoEpisodeGroup.ClearGroup();
        int index = data.index;
        List<IndexSeriesData> seriesList = theatreBusiness.GetIndexSeriesData(index, true);
        Debug.Log("WHT OnClickEpisodeRangeItem " + seriesList.Count);
        videoEpisodeGroup.InitGroup(seriesList, OnClickDownEpisodeItem);
        int startIndex = theatreBusiness.CaculateEpisodeIndex(true);
        if (data.index * ITEM_PER_PAGE <= startIndex && startIndex < (data.index + 1) * ITEM_PER_PAGE)
        {
            videoEpisodeGroup.SoftClickByIndex(startIndex - data.index * ITEM_PER_PAGE);
        }
    }

    // 点击集数
    private void OnClickEpisodeItem(IndexSeriesData data)
    {
        if (OnEpisodeClick != null)
        {
            OnEpisodeClick(data.seriesData, false);
        }
    }

    private void OnClickDownEpisodeItem(IndexSeriesData data)
    {
        if (OnEpisodeClick != null)
        {
            OnEpisodeClick(data.seriesData, true);
        }
    }

    // 点击下载按钮
    private void OnDownloadButtonClickCallback()
    {
        // The login result is read from isLogin right after the check, so the rest runs only if
        // OnIslogin has set it to true by then.
        TheatreWindow.Instance.OnCheckIsLogin(OnDialogHide, OnIslogin);

        if (isLogin == false)
        {
            return;
        }
        videoDownloadRateGroup.gameObject.SetActive(true);
        myDownloadBtn.gameObject.SetActive(true);
        videoDetailMenuGroup.SelectDefaultButton(1);
        if (theatreBusiness.IsDown != null)
        {
            theatreBusiness.IsDown(true);
        }
    }
    /// <summary>
    /// Given to the login check, and resumes playback when its dialog closes.
    /// </summary>
    void OnDialogHide()
    {
        TheatreWindow.Instance.Play();
    }
    void OnIslogin(bool b)
    {
        isLogin = b;
    }
    private void ResetDetailPage()
    {
        // Hides all frames and collapses the expanded description before blank text is written.
        videoDetailMenuFrame.gameObject.SetActive(false);
        detailFrame.gameObject.SetActive(false);
        selectEpisodeFrame.gameObject.SetActive(false);
        moreContentFrame.gameObject.SetActive(false);
        moreContentBtn.gameObject.SetActive(true);
        closeMoreContentBtn.gameObject.SetActive(false);
        
        SetTitleText(string.Empty);
        SetOtherText(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

        SetOutlineTitleText(string.Empty);
        SetOutlineText(string.Empty);
    }
    public void SetDownRateGroup(List<SeriesDownRateData> dataList)
    {
        videoDownloadRateGroup.ClearGroup();
        List<SeriesDownRateData> newList = new List<SeriesDownRateData>();
        // Copies dataList in reverse order for display. The default rate is then the last item of
        // newList, which is the first item of dataList. An empty list makes that lookup throw.
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            newList.Add(dataList[i]);
        }
        videoDownloadRateGroup.InitGroup(newList, OnDownRateItemClick);
        currentDownRateType = ((int)newList[newList.Count - 1].rateType).ToString();
    }
    private void OnDownRateItemClick(SeriesDownRateData data)
    {
        Debug.Log("点击的下载码率是" + data.rateType + data.rateDesc);
        currentDownRateType = ((int)data.rateType).ToString();
    }
    public void OnDownEpisodeItem(bool isScelect, IndexSeriesData data, Action<bool> action, Action<string> failCallback)
    {
        // Looks up any existing task for this episode name, whatever its state.
        var downTask = FileDownloadManager.Instance.OnVideoExistAllstate(data.seriesData.name);
        if (isScelect == false)
        {
            // Unchecking cancels only a task that has neither finished loading nor failed;
            // finished and failed downloads are kept.
            if (downTask != null && downTask.state != FileDownloadState.loaded && downTask.state != FileDownloadState.error)
            {
                WindowManager.Instance.ShowToast("已取消下载该视频");
                FileDownloadManager.Instance.DeleteDownload(downTask);
            }
            return;
        }
        // New downloads stop here with a toast when GetFreeDiskSpace returns false.
        if (!theatreBusiness.GetFreeDiskSpace())
        {
            WindowManager.Instance.ShowToast("内存仅剩5%，已暂停下载!"); 
            return;
        }
        Debug.Log("下载的是" + data.index + data.seriesData.name + data.seriesData.assetId);

        if (downTask != null)
        {
            // A failed task is resumed rather than started again; any other existing task goes
            // through OnStartDownVideo like a new one.
            if (downTask.state == FileDownloadState.error)
            { //下载失败
                FileDownloadManager.Instance.ResumeDownload(downTask); //重新下载
            }
            else
            {
                OnStartDownVideo?.Invoke(currentDownRateType, data, failCallback);
            }
            return;
        }
        OnStartDownVideo?.Invoke(currentDownRateType, data, failCallback);
    }
    #region 我的下载
    private void OnMyDownloadClick()
    {
        if (ToMyVideoClick != null)
        {
            ToMyVideoClick();
        }
    }
    public void GetDowningNum(int num)
    {
        // num is a delta and the sum is clamped at zero, so 1 plus -3 shows 0.
        currentDowningNum += num;
        currentDowningNum = currentDowningNum < 0 ? 0 : currentDowningNum;
        downloadNumText.text = currentDowningNum.ToString();
    }
    void OnGetItemClick(IndexSeriesData data)
    {
        // A toast appears only when the episode is found locally; otherwise nothing happens here.
        if (theatreBusiness.OnCheckVideoExist(data.seriesData.name) != null)
        {
            WindowManager.Instance.ShowToast("本视频已下载完成");
        }
    }
    #endregion
}
