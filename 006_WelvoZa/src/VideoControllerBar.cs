/*
 * Drives the on-screen control bar of a video player: buttons, the volume slider, the seek bar and
 * pop-up option panels. Init fetches the business objects, builds the list of pop-up panels,
 * registers every listener and fills the option groups, so it must run before the other methods;
 * Release removes those same listeners. User choices are not acted on here but forwarded to
 * whoever assigned the public Action properties, while volume is kept in step with
 * SettingsBusiness in both directions. Seeking is driven by where the head pointer hovers over the
 * slider, computed in OnPlayerSliderSeek.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class VideoControllerBar : MonoBehaviour
{
    public Button backButton;

    public Button AllInBackButton;

    public Button volumeButton;

    public Button resolutionChangeButton;

    public GameObject playPauseContainer;

    public Button playButton;

    public Button pauseButton;

    public Button lockButton;

    public Button settingsButton;

    public Button modeButton;

    public Button sizeButton;

    public Button downloadButton;

    public Button downLoadBtn;

    public Text currentPlayTimeText;

    public Text totalPlayTimeText;

    public Text resolutionText;

    public Text seekTime;

    public Button volumeUpButton;

    public Button volumeDownButton;

    public PlayerTimeSlider playTimeSlider;

    public GameObject volumeSliderObj;
    public Slider volumeSlider;

    public GameObject SliderObj;

    public VideoResolutionGroup videoResolutionGroup;

    public GameObject settingsObj;

    public GameObject videoPlayModeObj;

    public VideoPlayModeGroup videoPlayModeGroup;

    public VideoPlayTypeGroup videoPlayTypeGroup;

    public GameObject videoSizeObj;

    public VideoRatioGroup videoRatioGroup;

    public VideoScaleGroup videoScaleGroup;

    public GameObject returnToLiveContainer;

    public Button returnToLiveBtn;

    public Action OnBackButtonClick
    {
        get;
        set;
    }

    public Action<SeriesPlayRateData> OnResolutionClick
    {
        get;
        set;
    }

    public Action OnPlayButtonClick
    {
        get;
        set;
    }

    public Action OnPauseButtonClick
    {
        get;
        set;
    }

    public Action OnLockButtonClick
    {
        get;
        set;
    }

    public Action OnReturnToLiveClick
    {
        get;
        set;
    }

    public Action<PlayModeEnum> OnPlayModeClick
    {
        get;
        set;
    }

    public Action<PlayTypeEnum> OnPlayTypeClick
    {
        get;
        set;
    }

    public Action<PlayRatioEnum> OnPlayRatioClick
    {
        get;
        set;
    }

    public Action<PlayScaleEnum> OnPlayScaleClick
    {
        get;
        set;
    }

    public Action<float> OnPlayerTimeSliderEndDrag
    {
        get;
        set;
    }

    public Action<string> OnDownloadButtonClick
    {
        get;
        set;
    }

    /// <summary>
    /// Pop-up panels that HideAllBasicBtnContent closes; built once in Init, so the serialized
    /// panel references must be assigned before Init runs.
    /// </summary>
    private List<GameObject> basicBtnContentList;

    private SettingsBusiness settingsBusiness;

    /// <summary>
    /// Items shown in the play mode group, in this order; the same order is used for the type,
    /// ratio and scale lists below.
    /// </summary>
    private List<PlayModeEnum> playModeEnums = new List<PlayModeEnum>
    {
        PlayModeEnum.Normal,
        PlayModeEnum.Panorama,
        PlayModeEnum.HalfPanorama,
        PlayModeEnum.FishEye
    };

    private List<PlayTypeEnum> playTypeEnums = new List<PlayTypeEnum>
    {
        PlayTypeEnum.TwoD,
        PlayTypeEnum.ThreeD_LeftRight,
        PlayTypeEnum.ThreeD_TopBottom
    };

    private List<PlayRatioEnum> playRatioEnums = new List<PlayRatioEnum>
    {
        PlayRatioEnum.Default,
        PlayRatioEnum.Ratio_169,
        PlayRatioEnum.Ratio_43
    };

    private List<PlayScaleEnum> playScaleEnums = new List<PlayScaleEnum>
    {
        PlayScaleEnum.Scale_110,
        PlayScaleEnum.Scale_Default,
        PlayScaleEnum.Scale_90,
        PlayScaleEnum.Scale_80
    };

    private bool isDraggingProgressBar;

    public SeekTimeMove timeMove;

    public SpriteState DownloadSpriteState;

    public SpriteState ModeButtonSpriteState;

    public Sprite Downloadimage;

    public Sprite ModeButtonImage;

    private bool isLogin;

    TheatreBusiness theatreBusiness;

    /// <summary>
    /// Each call adds the listeners again, and Release removes one registration of each, so Init
    /// and Release are meant to be paired.
    /// </summary>
    public void Init()
    {
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }

        if (theatreBusiness == null)
        {
            theatreBusiness = Singleton<BusinessManager>.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness);

        }

        // The null check keeps the panel list from being rebuilt, and growing duplicate entries,
        // when Init is called again.
        if (basicBtnContentList == null)
        {
            basicBtnContentList = new List<GameObject>();
            basicBtnContentList.Add(volumeSliderObj);
            basicBtnContentList.Add(videoResolutionGroup.gameObject);
            basicBtnContentList.Add(settingsObj);
            basicBtnContentList.Add(videoPlayModeObj);
            basicBtnContentList.Add(videoSizeObj);
            basicBtnContentList.Add(videoDownLoadGroup.gameObject);
        }
        // Falls back to the SeekTimeMove on the slider object; OnPlayerSliderSeek reads its
        // isSliderEnter flag and fails if neither source provides one.
        if (timeMove == null)
        {
            timeMove = SliderObj.gameObject.GetComponent<SeekTimeMove>();
        }
        backButton.onClick.AddListener(OnBackButtonClickCallback);
        AllInBackButton.onClick.AddListener(OnBackButtonClickCallback);
        // 设置当前系统音量
        SetVolumeValue(settingsBusiness.GetSystemVolume());
        settingsBusiness.OnVolumeChange += OnVolumeChangeCallback;
        volumeButton.onClick.AddListener(OnVolumeButtonClick);
        volumeSlider.onValueChanged.AddListener(OnVolumeSliderValueChange);
        resolutionChangeButton.onClick.AddListener(OnResolutionChangeButtonClick);

        volumeUpButton.onClick.AddListener(OnVolumeUpClick);
        volumeDownButton.onClick.AddListener(OnVolumeDownClick);

        playButton.onClick.AddListener(OnPlayButtonClickCallback);
        pauseButton.onClick.AddListener(OnPauseButtonClickCallback);
        lockButton.onClick.AddListener(OnLockButtonClickCallback);

        settingsButton.onClick.AddListener(OnSettingsButtonClickCallback);
        modeButton.onClick.AddListener(OnVideoPlayModeButtonCallback);
        sizeButton.onClick.AddListener(OnVideoSizeButtonCallback);

        playTimeSlider.OnBeginDragCallback += OnTimeSliderBeginDrag;
        playTimeSlider.OnEndDragCallback += OnTimeSliderEndDrag;

        downloadButton.onClick.AddListener(OnDownloadButtonClickCallback);
        returnToLiveBtn.onClick.AddListener(OnReturnToLiveBtnClick);
        downLoadBtn.onClick.AddListener(OnDownBtnClick);

        SetPlayModeGroup(playModeEnums);
        SetPlayTypeGroup(playTypeEnums);
        SetPlayRatioGroup(playRatioEnums);
        SetPlayScaleGroup(playScaleEnums);
        // Starts with every pop-up panel closed.
        ResetVideoControllerBar();
    }

    /// <summary>
    /// Undoes each registration made in Init, including the SettingsBusiness and slider drag
    /// events.
    /// </summary>
    public void Release()
    {
        backButton.onClick.RemoveListener(OnBackButtonClickCallback);
        AllInBackButton.onClick.RemoveListener(OnBackButtonClickCallback);

        settingsBusiness.OnVolumeChange -= OnVolumeChangeCallback;
        volumeButton.onClick.RemoveListener(OnVolumeButtonClick);
        volumeSlider.onValueChanged.RemoveListener(OnVolumeSliderValueChange);
        resolutionChangeButton.onClick.RemoveListener(OnResolutionChangeButtonClick);

        volumeUpButton.onClick.RemoveListener(OnVolumeUpClick);
        volumeDownButton.onClick.RemoveListener(OnVolumeDownClick);

        playButton.onClick.RemoveListener(OnPlayButtonClickCallback);
        pauseButton.onClick.RemoveListener(OnPauseButtonClickCallback);
        lockButton.onClick.RemoveListener(OnLockButtonClickCallback);

        settingsButton.onClick.RemoveListener(OnSettingsButtonClickCallback);
        modeButton.onClick.RemoveListener(OnVideoPlayModeButtonCallback);
        sizeButton.onClick.RemoveListener(OnVideoSizeButtonCallback);

        playTimeSlider.OnBeginDragCallback -= OnTimeSliderBeginDrag;
        playTimeSlider.OnEndDragCallback -= OnTimeSliderEndDrag;
        downloadButton.onClick.RemoveListener(OnDownloadButtonClickCallback);
        returnToLiveBtn.onClick.RemoveListener(OnReturnToLiveBtnClick);
        downLoadBtn.onClick.RemoveListener(OnDownBtnClick);
    }

    /// <summary>
    /// 设置视频当前播放时间
    /// </summary>
    /// <param name="time"></param>
    public void SetVideoCurrentTime(string time)
    {
        currentPlayTimeText.text = time;
    }

    /// <summary>
    /// 设置视频总时长
    /// </summary>
    /// <param name="time"></param>
    public void SetVideoTotalTime(string time)
    {
        totalPlayTimeText.text = time;
    }

    /// <summary>
    /// 设置滑块值
    /// </summary>
    /// <param name="timePosition"></param>
    public void SetSliderValue(float timePosition)
    {
        playTimeSlider.value = timePosition;
    }

    /// <summary>
    /// Wraps each rate in an IndexSeriesPlayRateData flagged as first or last, rebuilds the
    /// resolution group, and then selects the rate whose rateType equals data.seriesPlayRateIndex.
    /// </summary>
    public void SetResolutionGroup(SeriesPlayData data)
    {
        var seriesPlayRateDatas = data.seriesPlayRateDatas;

        List<IndexSeriesPlayRateData> indexList = new List<IndexSeriesPlayRateData>();
        if (seriesPlayRateDatas.Count > 0)
        {
            for (var i = 0; i < seriesPlayRateDatas.Count; i++)
            {
                IndexSeriesPlayRateData indexData = new IndexSeriesPlayRateData();
                // With three rates the flags come out as first, none, last; with a single rate
                // only isFirstData is set, because of the else-if.
                if (i == 0)
                {
                    indexData.isFirstData = true;
                }
                else if (i == seriesPlayRateDatas.Count - 1)
                {
                    indexData.isLastData = true;
                }
                indexData.seriesPlayRateData = seriesPlayRateDatas[i];
                indexList.Add(indexData);
            }
        }

        videoResolutionGroup.ClearGroup();
        videoResolutionGroup.InitGroup(indexList, OnResolutionItemClick);
        var currentPlayRateIndex = data.seriesPlayRateIndex;
        Debug.Log("LQR data rate Index : " + data.seriesPlayRateIndex);

        // If no rate matches, nothing is selected and the resolution label keeps its old text; if
        // several match, the last one wins the label.
        for (var i = 0; i < seriesPlayRateDatas.Count; i++)
        {
            if (seriesPlayRateDatas[i].rateType == currentPlayRateIndex)
            {
                // 记录最近播放的视频码率
                theatreBusiness.CurrentRateType = ((int)seriesPlayRateDatas[i].rateType).ToString();
                videoResolutionGroup.SoftClick(indexList[i]);
                resolutionText.text = seriesPlayRateDatas[i].rateDesc;
            }
        }
    }

    /// <summary>
    /// Fills the download group in reverse order, for example [A, B, C] becomes [C, B, A].
    /// </summary>
    public void SetDownRateGroup(List<SeriesDownRateData> dataList)
    {
        videoDownLoadGroup.ClearGroup();
        List<SeriesDownRateData> SeriesDownRateData = new List<SeriesDownRateData>();
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            SeriesDownRateData.Add(dataList[i]);
        }
        videoDownLoadGroup.InitGroup(SeriesDownRateData, OnDownRateItemClick);
    }

    public void SetPlayModeGroup(List<PlayModeEnum> dataList)
    {
        videoPlayModeGroup.Init(dataList, OnVideoPlayModeItemClick);
    }

    public void SetPlayTypeGroup(List<PlayTypeEnum> dataList)
    {
        videoPlayTypeGroup.Init(dataList, OnVideoPlayTypeItemClick);
    }

    public void SetPlayRatioGroup(List<PlayRatioEnum> dataList)
    {
        videoRatioGroup.Init(dataList, OnVideoPlayRatioItemClick);
    }

    public void SetPlayScaleGroup(List<PlayScaleEnum> dataList)
    {
        videoScaleGroup.Init(dataList, OnVideoPlayScaleItemClick);
    }

    private void SetVolumeValue(float value)
    {
        volumeSlider.value = value;
    }

    /// <summary>
    /// 隐藏所有普通按钮面板
    /// </summary>
    private void HideAllBasicBtnContent(GameObject exceptObj = null)
    {
        if (exceptObj == null)
        {
            for (var i = 0; i < basicBtnContentList.Count; i++)
            {
                basicBtnContentList[i].SetActive(false);
            }
        }
        else
        {
            for (var i = 0; i < basicBtnContentList.Count; i++)
            {
                if (!basicBtnContentList[i].Equals(exceptObj))
                {
                    basicBtnContentList[i].SetActive(false);
                }
            }
        }
    }

    private void OnBackButtonClickCallback()
    {
        OnBackButtonClick?.Invoke();
    }

    /// <summary>
    /// Toggle pattern shared by the panel buttons: close the other panels first, then flip this
    /// panel, so at most one of them stays open through these buttons.
    /// </summary>
    private void OnVolumeButtonClick()
    {
        HideAllBasicBtnContent(volumeSliderObj);
        volumeSliderObj.SetActive(!volumeSliderObj.activeSelf);
    }

    private void OnVolumeUpClick()
    {
        settingsBusiness.SetVolumeUp();
    }

    private void OnVolumeDownClick()
    {
        settingsBusiness.SetVolumeDown();
    }

    /// <summary>
    /// Setting the slider raises onValueChanged, so OnVolumeSliderValueChange runs next; for a
    /// whole-number value its guard returns at once and nothing is sent back to SettingsBusiness.
    /// </summary>
    private void OnVolumeChangeCallback(float value)
    {
        Debug.LogError("current volume: " + volumeSlider.value + "next volume:" + value);
        volumeSlider.value = value;
        Debug.LogError("volumeSlider change small");
    }

    /// <summary>
    /// Rounds the slider up to a whole step before applying it. Dragging to 6.2 sets the slider to
    /// 7; that assignment re-enters this method with 7, where the guard returns, and then
    /// SetSystemVolume(7) runs once.
    /// </summary>
    private void OnVolumeSliderValueChange(float value)
    {
        if (volumeSlider.value == Mathf.CeilToInt(value))
        {
            return;
        }
        volumeSlider.value = Mathf.CeilToInt(value);
        Debug.Log("LQR volume change : " + volumeSlider.value);
        settingsBusiness.SetSystemVolume((int)volumeSlider.value);
    }

    private void OnResolutionChangeButtonClick()
    {
        HideAllBasicBtnContent(videoResolutionGroup.gameObject);
        videoResolutionGroup.gameObject.SetActive(!videoResolutionGroup.gameObject.activeSelf);
    }

    /// <summary>
    /// Updates the label at once and leaves the actual rate switch to the OnResolutionClick
    /// subscriber.
    /// </summary>
    private void OnResolutionItemClick(IndexSeriesPlayRateData data)
    {
        resolutionText.text = data.seriesPlayRateData.rateDesc;
        OnResolutionClick?.Invoke(data.seriesPlayRateData);
    }

    private void OnPlayButtonClickCallback()
    {
        OnPlayButtonClick?.Invoke();
    }

    private void OnPauseButtonClickCallback()
    {
        OnPauseButtonClick?.Invoke();
    }

    private void OnLockButtonClickCallback()
    {
        OnLockButtonClick?.Invoke();
    }

    private void OnSettingsButtonClickCallback()
    {
        HideAllBasicBtnContent(settingsObj);

        settingsObj.SetActive(!settingsObj.activeSelf);
    }

    /// <summary>
    /// Mode and size panels close each other, but the other panels in the list are left as they
    /// are.
    /// </summary>
    private void OnVideoPlayModeButtonCallback()
    {
        videoSizeObj.gameObject.SetActive(false);
        videoPlayModeObj.gameObject.SetActive(!videoPlayModeObj.gameObject.activeSelf);
    }

    private void OnVideoSizeButtonCallback()
    {
        videoSizeObj.gameObject.SetActive(!videoSizeObj.gameObject.activeSelf);
        videoPlayModeObj.gameObject.SetActive(false);
    }

    private void OnVideoPlayModeItemClick(PlayModeEnum playMode)
    {
        OnPlayModeClick?.Invoke(playMode);
    }

    private void OnVideoPlayTypeItemClick(PlayTypeEnum playType)
    {
        OnPlayTypeClick?.Invoke(playType);
    }

    private void OnVideoPlayRatioItemClick(PlayRatioEnum playRatio)
    {
        OnPlayRatioClick?.Invoke(playRatio);
    }

    private void OnVideoPlayScaleItemClick(PlayScaleEnum playScale)
    {
        OnPlayScaleClick?.Invoke(playScale);
    }

    /// <summary>
    /// Starting a drag closes every pop-up panel.
    /// </summary>
    private void OnTimeSliderBeginDrag()
    {
        HideAllBasicBtnContent();
        isDraggingProgressBar = true;
    }

    /// <summary>
    /// 时间滑竿拖拽结束回调
    /// </summary>
    private void OnTimeSliderEndDrag()
    {
        isDraggingProgressBar = false;
        var value = currentSliderValue;
        OnPlayerTimeSliderEndDrag?.Invoke(value);
    }

    /// <summary>
    /// 回到直播按钮点击回调
    /// </summary>
    private void OnReturnToLiveBtnClick()
    {
        OnReturnToLiveClick?.Invoke();
    }

    /// <summary>
    /// Both HideAllBasicBtnContent and the explicit calls below close the panels; the download
    /// group is closed only by the first.
    /// </summary>
    public void ResetVideoControllerBar()
    {
        HideAllBasicBtnContent();
        volumeSliderObj.SetActive(false);
        videoResolutionGroup.gameObject.SetActive(false);
        settingsObj.gameObject.SetActive(false);
        videoPlayModeObj.gameObject.SetActive(false);
        videoSizeObj.gameObject.SetActive(false);
    }

    private void OnDownloadButtonClickCallback()
    {
        OnDownloadButtonClick?.Invoke("");
    }

    /// <summary>
    /// Passed to the login check as its dialog-hide callback, so playback resumes on the shared
    /// TheatreWindow when that dialog closes.
    /// </summary>
    private void OnDialogHide()
    {
        SingletonMono<TheatreWindow>.Instance.Play();
    }

    private void OnIslogin(bool b)
    {
        isLogin = b;
    }

    /// <summary>
    /// Pointer-derived seek position in the range 0 to 1; lastSliderValue holds the value already
    /// reported, so a seek fires only when it changes.
    /// </summary>
    private float currentSliderValue;
    private float lastSliderValue;

    /// <summary>
    /// Hides the seek label and returns when the pointer is not over the slider; otherwise it works
    /// out a slider fraction from the pointer position, seeks when that fraction changes, and moves
    /// and fills the time label.
    /// </summary>
    public void OnPlayerSliderSeek()
    {
        if (!timeMove.isSliderEnter)
        {
            seekTime.gameObject.SetActive(false);
            return;
        }

        // The head pointer's world position is projected through the head camera to a screen
        // point, which is then mapped into the slider's local space.
        var mCamera = Singleton<SDKEnvironment>.Instance.GetHeadEnvironment().GetCamera();
        var positionPointer = Singleton<SDKEnvironment>.Instance.GetHeadEnvironment().GetCurrentPointer();
        var viewPos = mCamera.WorldToViewportPoint(positionPointer);
        var newScreenPos = (Vector2)mCamera.ViewportToScreenPoint(viewPos);

        Vector2 pointPos = Vector2.one;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(SliderObj.GetComponent<RectTransform>(), newScreenPos,
            mCamera, out pointPos);
        // Treats local x as running from minus half the width to plus half. With width 600 and x =
        // -150, the offset is 150 and the fraction is 0.25; points beyond the ends are clamped to
        // 0 or 1.
        var posOffset = pointPos.x + SliderObj.GetComponent<RectTransform>().sizeDelta.x / 2;
        var sliderValue = posOffset / SliderObj.GetComponent<RectTransform>().sizeDelta.x;
        sliderValue = Mathf.Clamp01(sliderValue);

        seekTime.gameObject.SetActive(true);
        currentSliderValue = sliderValue;
        // Every change in hover position goes through the end-drag path, so hovering seeks
        // playback immediately.
        if (lastSliderValue != currentSliderValue)
        {
            OnTimeSliderEndDrag();
            lastSliderValue = currentSliderValue;
        }
        // Places the label across a fixed 600-unit span centred on zero: 0 maps to -300, 0.5 to 0
        // and 1 to 300.
        seekTime.GetComponent<RectTransform>().localPosition = new Vector3(sliderValue * 600 - 300, seekTime.GetComponent<RectTransform>().localPosition.y, seekTime.GetComponent<RectTransform>().localPosition.z);


        // The time text for the fraction comes from the current player source on TheatreWindow.
        seekTime.text = SingletonMono<TheatreWindow>.Instance.currentPlayerSource.GetSeekBarSliderTimeStamp(sliderValue);
    }

    public SeriesDownRateData curDownData;

    /// <summary>
    /// Refuses the download and shows a toast when free space is at or below 5% of total. Otherwise
    /// it marks the item as selected and passes its rateType, as an integer string, to
    /// OnDownloadButtonClick.
    /// </summary>
    private void OnDownRateItemClick(SeriesDownRateData data)
    {
        bool b = GetFreeDiskSpace();
        if (b == false)
        {
            Singleton<WindowManager>.Instance.ShowToast("内存仅剩5%，已暂停下载!", 2f, -20f, null, 1f);
            return;
        }
        videoDownLoadGroup.SoftClick(data);
        Debug.Log("点击的下载码率是" + data.rateType + data.rateDesc);
        OnDownloadButtonClick?.Invoke(((int)data.rateType).ToString());
    }

    /// <summary>
    /// Runs the login check before opening the download panel; isLogin is read right after, so it
    /// holds whatever OnIslogin last stored, and a check that answers later only affects the next
    /// click.
    /// </summary>
    private void OnDownBtnClick()
    {
        HideAllBasicBtnContent(videoDownLoadGroup.gameObject);
        SingletonMono<TheatreWindow>.Instance.OnCheckIsLogin(OnDialogHide, OnIslogin);
        if (!isLogin) return;
        // When the panel is about to open, every rate button is made clickable again.
        if (!videoDownLoadGroup.gameObject.activeSelf)
        {
            foreach (var item in videoDownLoadGroup.groupBtns)
            {
                item.GetComponent<Button>().interactable = true;
            }
        }
        videoDownLoadGroup.gameObject.SetActive(!videoDownLoadGroup.gameObject.activeSelf);
    }

    public VideoDownloadRateGroup videoDownLoadGroup;

    /// <summary>
    /// Calls the static Java helpers GetFreeDiskSpace and GetTotalDiskSpace with the current
    /// activity, so this works only on Android with those helpers loaded.
    /// </summary>
    public bool GetFreeDiskSpace()
    {
        AndroidJavaObject activity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        long lMemorySize = Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<long>("GetFreeDiskSpace", activity);
        long lMemoryTotalSize = Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<long>("GetTotalDiskSpace", activity);
        Debug.Log("总空间大小为：" + lMemoryTotalSize + " 剩余空间大小为：" + lMemorySize);
        // With total 64000 and free 3000, the threshold is 3200 and the result is false; the
        // product is computed as a float.
        return lMemorySize > (lMemoryTotalSize * 0.05f);
    }
}
