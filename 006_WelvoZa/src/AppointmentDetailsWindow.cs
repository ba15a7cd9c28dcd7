/*
 * A details page for one event notice that shows title, start time, description and picture, and
 * counts down to the start once a second. SetData requests the event info. Its callback fills the
 * texts, restarts the countdown coroutine and then loads the picture. When the countdown reaches
 * zero, the page leaves itself and opens the theatre page for that event. It reuses the stored
 * info or requests it again by the saved id. Init runs only on the first show, and hiding stops
 * the countdown and clears the picture.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class AppointmentDetailsWindow : WindowBase
{
    public Text Title;
    public Text AppointmentCount;
    public Text BeginTime;
    public Text DetailContext;
    public Button MakeAppintment;
    public Text BeginFromNow;
    public RawImage Image;
    public Button exitBtn;
    private bool isInited = false;
    private LivingBusiness m_busniss = null;
    private string m_mgdbId;
    private MgdbIdInfo MgdbIdData { get; set; }
    private long m_startTime = 0;
    private Coroutine m_timeCor;

    private void Init()
    {
        MakeAppintment.onClick.AddListener(OnMakeAppintmen);
        exitBtn.onClick.AddListener(OnBtnExit);
        m_busniss = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
    }
    public void OnMakeAppintmen()
    {
    }

    public void OnBtnExit()
    {
        {
            LiveBroadcastWindow window = (LiveBroadcastWindow)Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST);
            if (window != null)
            {
                window.DontShow = true;
            }

            // The launcher's back goes through its input manager; the app returns to the previous page.
            if (Singleton<WindowManager>.Instance.IsLauncherMode)
            {
                LormeroInputManager.Instance.HandleBackKey(true);
            }
            else
            {
                Singleton<WindowManager>.Instance.ReturnToPrevious();
            }
        }
    }


    protected override void OnWindowShow()
    {
        // The isInited guard keeps the button listeners from being added again each time the page
        // is shown.
        if (!isInited)
        {
            Init();
        }
        isInited = true;
        this.gameObject.SetActive(true);

        // The launcher's back key goes through its input manager; the app's reaches the top page (OnBackPressed).
        if (!Singleton<WindowManager>.Instance.IsLauncherMode)
        {
            return;
        }
        // The registered back handler flags the broadcast page the same way OnBtnExit does, then
        // returns to the previous page.
        LormeroInputManager.Instance.RegistBackKey(BackKeyCode.Back, () =>
        {
            LiveBroadcastWindow window = (LiveBroadcastWindow)Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST);
            if (window != null)
            {
                window.DontShow = true;
            }
            Singleton<WindowManager>.Instance.ReturnToPrevious();
        });
    }

    protected override void OnWindowHide()
    {
        if (m_timeCor != null)
        {
            this.StopCoroutine(m_timeCor);
        }

        this.gameObject.SetActive(false);
        Image.texture = null;
        Image.gameObject.SetActive(false);
    }

    public void SetData(LivingNoticePostData data)
    {
        if (data == null)
        {
            return;
        }

        m_busniss.GetMgdbIdInfoData(data.mgdbId, mgdb_data =>
        {
            if (mgdb_data == null)
            {
                return;
            }
            MgdbIdData = mgdb_data;
            Title.text = mgdb_data.title;

            m_startTime = mgdb_data.startTime;
            var time = CommonUtils.ParseMilisecondsTimeStampToDateTime(m_startTime).ToString("MM月dd日HH时mm分ss秒");
            BeginTime.text = time + "开始";
            // StopAllCoroutines ends any countdown left from an earlier notice, so only one
            // coroutine writes BeginFromNow.
            StopAllCoroutines();
            m_timeCor = StartCoroutine(SetTimeFromNow());

            DetailContext.text = mgdb_data.description;

            HTTPController.Instance.GetPicture(data.img, pic =>
            {
                this.Image.texture = pic;
                Image.gameObject.SetActive(true);
            }, 0, 0);
        });

        // The id is kept so EnterTheatreScene can request the info itself when MgdbIdData is still
        // unset.
        m_mgdbId = data.mgdbId;
        this.gameObject.SetActive(true);
    }



    private IEnumerator SetTimeFromNow()
    {
        while (true)
        {
            // Both values are millisecond timestamps. With 90,061,000 ms left, the TimeSpan is 1
            // day, 1 hour, 1 minute and 1 second, and days are not capped.
            var diff = m_startTime - CommonUtils.GetTimeStampMiliseconds();
            if (diff <= 0)
            {
                // Once the start time is reached, the page shows all zeros, exits, opens the
                // theatre, and the loop ends.
                BeginFromNow.text = string.Format("{0}天{1}时{2}分{3}秒", 0, 0, 0, 0);
                OnBtnExit();
                EnterTheatreScene();
                yield break;
            }

            var diffTimeCost = TimeSpan.FromMilliseconds(diff);


            BeginFromNow.text = string.Format("{0}天{1}时{2}分{3}秒", diffTimeCost.Days, diffTimeCost.Hours, diffTimeCost.Minutes, diffTimeCost.Seconds);
            yield return new WaitForSeconds(1f);
        }
    }

    private void EnterTheatreScene()
    {
        var mappingWin = Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST) as LiveBroadcastWindow;
        if (mappingWin != null)
        {
            mappingWin.DontRefresh = true;
        }

        if (this.MgdbIdData != null)
        {

            // The playback source is saved with the event's pId as content id and its mgdbId
            // before the theatre page is shown.
            VideoSourceAdapter.Create().SetContId(this.MgdbIdData.pId).SetMgdbId(this.MgdbIdData.mgdbId).SetSourceEnum(PlaySourceEnum.MatchUndefine).Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
            return;
        }

        m_busniss.GetMgdbIdInfoData(m_mgdbId, (mgdb_data) =>
        {
            this.MgdbIdData = mgdb_data;

            VideoSourceAdapter.Create().SetContId(this.MgdbIdData.pId).SetMgdbId(this.MgdbIdData.mgdbId).SetSourceEnum(PlaySourceEnum.MatchUndefine).Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
        });

    }
}
