/*
 * Shows an appointment's details and plays a list of trailer videos through VideoSourceAdapter.
 * OnDialogShow makes a fresh copy of the video prefab, wires the buttons through InitView, hides
 * the bottom menu background and starts playback at the first video; OnDialogHide undoes each of
 * these steps. OnPlayEnd advances currntPlayIndex through videoNameList. When isLoopPlay is set
 * the index wraps; otherwise it is parked at videoNameList.Count, which the play button reads as a
 * request to restart. SetTimeFromNow is a once-per-second countdown toward m_startTime, shown
 * across timeTexts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelvoZa;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AppointmentDetailsDialog : DialogBase
{
    /// <summary>
    /// Selects which one of the three visuals showMatchImgType makes visible.
    /// </summary>
    public enum MatchType
    {
        APPOINTMENT,
        COMBAT,
        NOCOMBAT
    };

    private LivingBusiness livingBusiness;
    
    public Text titleText;
    public MultiScrollText descriptMultiScrollText;
    public Text AppointmentCount;
    public Text BeginTime;

    public Button exitBtn;

    /// <summary>
    /// Target time in milliseconds, compared with CommonUtils.GetTimeStampMiliseconds by
    /// SetTimeFromNow.
    /// </summary>
    private long m_startTime;
    /// <summary>
    /// Timer coroutine handle; OnDialogHide stops it only when it is non-null.
    /// </summary>
    private Coroutine m_timeCor;
    public MatchType currentMatchType = MatchType.APPOINTMENT;

    public Button checkPlayBtn;
    public Sprite[] playIcons;
    /// <summary>
    /// Index into both videoNameList and the trailers list; it can equal videoNameList.Count after
    /// the last video ends without looping.
    /// </summary>
    private int _currntPlayIndex;
    private bool _isPlayVideo;
    public List<string> videoNameList = new List<string>();
    public Text[] timeTexts;
    
    public RawImage appointmentImage;
 
    public GameObject combatContainer;
    public Text teamNameL;
    public RawImage teamIconL;
    public Text teamNameR;
    public RawImage teamIconR;
    public Text score;
    
    public RawImage noCombatImg;
    public bool isShowVideoControlBar;
    public bool isShowLightBeam = true;
    public bool isLoopPlay = false;
    
    public GameObject videoSdkPrefab;
    GameObject menuBackObj;
    GameObject m_videoSdk;


    /// <summary>
    /// Looked up again on every access; the as-cast gives null if that page is not a
    /// LiveBroadcastWindow.
    /// </summary>
    LiveBroadcastWindow liveBroadcastWindow
    {
        get => IxvoRa.Class.Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST) as LiveBroadcastWindow;
    }

    private PendantProgramModel uiInfoData
    {
        get;
        set;
    }
    
    private int currntPlayIndex
    {
        get => _currntPlayIndex;
        set => _currntPlayIndex = value;
    }

    /// <summary>
    /// Each assignment also calls ShowPlayIcon with the new value.
    /// </summary>
    private bool isPlayVideo
    {
        get => _isPlayVideo;
        set
        {
            _isPlayVideo = value;
            ShowPlayIcon( _isPlayVideo);
        }
    }



    public void ShowPlayIcon( bool isShow)
    {

    }

    
    /// <summary>
    /// Turns the title off for 0.02 seconds and then on again.
    /// </summary>
    private IEnumerator showTitleText()
    {
        titleText.gameObject.SetActive( false);
        yield return new WaitForSeconds( 0.02f);
        titleText.gameObject.SetActive( true);
    }

    /// <summary>
    /// The content id comes from the trailer at currntPlayIndex only when such an entry exists;
    /// otherwise it stays empty. For example, with two trailers and index 2, Count - 1 = 1 &lt; 2,
    /// so id stays "". The asset id and start and end times always come from data.
    /// </summary>
    void LoadVideo(PendantProgramModel data, string videoName)
    {
        var id = "";
        
        if (data.trailers.Count -1 >= currntPlayIndex)
        {
            id = data.trailers[currntPlayIndex].pID;
        }
  
        VideoSourceAdapter.Create()
            .SetContId(id)
            .SetAssetId(data.mgdbId)
            .SetName(videoName)
            .SetSourceEnum(PlaySourceEnum.Movie)
            .SetStartTime(data.startTime)
            .SetEndTime(data.endTime)
            .Save();
    }
    

    /// <summary>
    /// The button's first child serves as the visible play icon.
    /// </summary>
    private void showPlayButton(bool isShow)
    {
        checkPlayBtn.transform.GetChild(0).gameObject.SetActive( isShow);
    }

    private void showVideoMode(bool isShow)
    {
        appointmentImage.gameObject.SetActive( !isShow);
        checkPlayBtn.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Hides all four visuals, then enables only the one matching currentMatchType; the play button
    /// stays hidden in every case.
    /// </summary>
    private void showMatchImgType()
    {
        checkPlayBtn.gameObject.SetActive(false);
        appointmentImage.gameObject.SetActive( false);
        combatContainer.gameObject.SetActive( false);
        noCombatImg.gameObject.SetActive( false);
       
        
        switch (currentMatchType)
        {
            case MatchType.APPOINTMENT:
                appointmentImage.gameObject.SetActive( true);
                break;
            
            case MatchType.COMBAT:
                combatContainer.gameObject.SetActive( true);
                break;
            
            case MatchType.NOCOMBAT:
                noCombatImg.gameObject.SetActive( true);
                break;
        }
    }

    public override void InitDialog()
    {
    }
    

    /// <summary>
    /// Called on every show; OnDisable removes these listeners, so they do not pile up between
    /// showings.
    /// </summary>
    void InitView()
    {
        showPlayButton(false);

        // A click flips playback and shows the icon; when playback is now on, the 5-second
        // auto-hide is restarted.
        checkPlayBtn.onClick.AddListener(() =>
        {
            isPlayVideo = !isPlayVideo;
            showPlayButton(true);
            if (isPlayVideo)
            {
                StopCoroutine("autoHidePlayIcon");
                StartCoroutine(
                    autoHidePlayIcon()
                );
            }
            // After a non-looping list ends, the index sits at Count, so this click restarts from
            // the first video. With 3 videos, index 3 resets to 0 and videoNameList[0] is loaded.
            if (!isLoopPlay && currntPlayIndex == videoNameList.Count)
            {
                currntPlayIndex = 0;
                LoadVideo(uiInfoData, videoNameList[currntPlayIndex]);
                isPlayVideo = true;
            }
        });
        // Deactivating the object after the hide steps triggers OnDisable, which clears both
        // buttons' listeners.
        exitBtn.onClick.AddListener(() =>
        {
            OnDialogHide();
            gameObject.SetActive( false);
        });
    }

    private IEnumerator autoHidePlayIcon()
    {
        yield return new WaitForSeconds( 5f);
        showPlayButton(false);
    }

    /// <summary>
    /// Ends are ignored while not playing. When looping, an index past the end wraps to 0: with 3
    /// videos, finishing index 2 gives 3, which becomes 0. When not looping, passing the end stops
    /// playback and clamps the index to Count.
    /// </summary>
    public void OnPlayEnd()
    {
        if (!isPlayVideo)
        {
            return;
        }
        currntPlayIndex++;
        if (isLoopPlay)
        {
            if (currntPlayIndex > videoNameList.Count -1)
            {
                currntPlayIndex = 0;
            }
            LoadVideo(uiInfoData, videoNameList[currntPlayIndex]);
           
            
            return;
        }
        if (currntPlayIndex >= videoNameList.Count)
        {
            isPlayVideo = false;
            currntPlayIndex = videoNameList.Count;
            return;
        }
        
        
        
        // Reaching this point means the index is below Count, so the next video is loaded.
        if (currntPlayIndex <= videoNameList.Count -1)  LoadVideo(uiInfoData, videoNameList[currntPlayIndex]);

    }
 
    public override void ReleaseDialog()
    {
        
    }
    

    /// <summary>
    /// Finds the background once by scene path and caches it. If it is not found, nothing is
    /// toggled and the search runs again on the next call.
    /// </summary>
    void showMenuBack(bool isShow)
    {
        if (menuBackObj == null)
        {
            GameObject menuObj = GameObject.Find("DownMenuContainer");
            if (menuObj != null)
            { 
                menuBackObj = menuObj.transform.Find("BackGround").gameObject;
            }
        }

        menuBackObj?.SetActive( isShow);
    }
    

    protected override void OnDialogShow()
    {
        // The template stays inactive and a scaled copy is made under the same parent; the copy
        // from an earlier showing is destroyed first.
        if (videoSdkPrefab != null)
        {
            videoSdkPrefab.SetActive(false);
            if (m_videoSdk != null)
            {
                Destroy(m_videoSdk);
            }
            // The copy goes under the prefab's own parent and is enlarged 10.5 times.
            var videoSdk = GameObject.Instantiate( videoSdkPrefab, videoSdkPrefab.transform.parent);
            m_videoSdk = videoSdk;
            videoSdk.SetActive( true);
            videoSdk.transform.localScale = Vector3.one * 10.5f;

            checkPlayBtn.gameObject.SetActive(false);
        }
        
        
        // Wire the buttons first, start the icon auto-hide, hide the menu background, then reset
        // to the first video with playback on.
        InitView();
        StopCoroutine("autoHidePlayIcon");
        StartCoroutine(
            autoHidePlayIcon()
        );

        showMenuBack(false);
        currntPlayIndex = 0;
        isPlayVideo = true;
    }

    protected override void OnDialogHide()
    {
        showMenuBack(true);
        ReleaseDialog();
        if (m_timeCor != null)
        {
            StopCoroutine(m_timeCor);
        }
        appointmentImage.texture = null;
        appointmentImage.gameObject.SetActive(false);
        if (m_videoSdk != null)
        {
            Destroy(m_videoSdk);
            // Clearing the reference stops the next OnDialogShow from destroying the object again.
            m_videoSdk = null;
        }
    }

 
    /// <summary>
    /// Loops until stopped from outside. For example, a start time 90,061,000 ms ahead shows 1 day,
    /// 1 hour, 1 minute and 1 second.
    /// </summary>
    private IEnumerator SetTimeFromNow()
    {
        while (true)
        {
            TimeSpan span = TimeSpan.FromMilliseconds( m_startTime - CommonUtils.GetTimeStampMiliseconds());
        
            setTimeText( span);
            
            yield return new WaitForSeconds( 1f);
        }
        
    }
    
    /// <summary>
    /// A zero span writes "0" to every text. Otherwise the first four texts get days, hours,
    /// minutes and seconds, and any negative part shows as "0". A span of -5000 ms has Seconds =
    /// -5, so it shows "0".
    /// </summary>
    private void setTimeText(TimeSpan time = default)
    {
        if (time == default(TimeSpan))
        {
            foreach (var item in timeTexts)
            {
                item.text = "0";
            }
            return;
        }
        
        timeTexts[0].text = time.Days >= 0 ? $"{time.Days}" : "0"; 
        timeTexts[1].text = time.Hours >= 0 ? $"{time.Hours}" : "0";  
        timeTexts[2].text = time.Minutes >= 0 ? $"{time.Minutes}" : "0";
        timeTexts[3].text = time.Seconds >= 0 ? $"{time.Seconds}" : "0";
    }


    /// <summary>
    /// Removing every listener here keeps InitView's next call from stacking duplicate handlers.
    /// </summary>
    private void OnDisable()
    {
        checkPlayBtn.onClick.RemoveAllListeners();
        exitBtn.onClick.RemoveAllListeners();
    }
}
