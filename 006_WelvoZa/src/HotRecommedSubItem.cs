/*
 * A live-broadcast list item that fills itself from either a LivingShowPostData record or a
 * MgdbIdInfo record. It looks up event details by mgdbId through LivingBusiness and loads pictures
 * through HTTPController, both asynchronously. Each fill path stores the mgdbId and the fetched
 * MgdbIdInfo, and GetStatePicture sets the state icon and the isNotStart flag from the event's
 * start and end times. A click on the item or on the appointment button fetches the info again,
 * then either opens the appointment page for an event that has not started or saves a play source
 * and opens the theatre page. Initialized must run before SetData or any click, because it wires
 * the buttons and resolves m_bus.
 */
using LivingShowPostData = LivingNoticePostData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HotRecommedSubItem : LiveBroadcastItemBase
{
    [SerializeField] public RawImage image;
    [SerializeField] public Text Titletext;
    [SerializeField] public RollText titleRoll;   //滚动视频标题

    [SerializeField] public Image TypeLogo;
    [SerializeField] public Button ItemClickButton;              //矩形按键  不可直接点击
    [SerializeField] public Button AppointmentBtn;
    [SerializeField] public RawImage tips;

    [SerializeField] public GameObject combatContainer;  //对战行为区
    [SerializeField] public Text teamNameL;              //左侧队名
    [SerializeField] public RawImage teamIconL;          //左侧队标
    [SerializeField] public Text teamNameR;              //右侧队名
    [SerializeField] public RawImage teamIconR;          //右侧队标
    [SerializeField] public Text score;                  //队伍分数

    /// <summary>
    /// Written only by GetStatePicture and true when the event lies in the future; OnImageClick
    /// reads it to choose between the appointment page and playback.
    /// </summary>
    bool isNotStart = false;
    /// <summary>
    /// Cleared to an empty string by a default SetData; OnImageClick uses it for its lookup.
    /// </summary>
    string mgdbId;
    LivingBusiness m_bus;
    /// <summary>
    /// Set only by the LivingShowPostData overload; the appointment branch reads it when teamNameL
    /// is null.
    /// </summary>
    LivingShowPostData m_data;
    /// <summary>
    /// Holds the most recent looked-up info; the appointment and playback branches read it.
    /// </summary>
    MgdbIdInfo mgdbInfo;
    public override void Initialized()
    {         
        base.Initialized();
        ItemClickButton.onClick.AddListener(OnImageClick);
        AppointmentBtn.onClick.AddListener(OnAppointment);
        // SetData and the click handlers dereference m_bus, so this call must come before them.
        m_bus = BusinessManager.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
    }

    public void SetData(LivingShowPostData data, bool Isdefault = false)
    {
        // The default state shows a placeholder logo and state icon and clears the title and
        // mgdbId, but leaves m_data and mgdbInfo as they were.
        if (Isdefault)
        {
            image.texture = Resources.Load<Texture2D>("UI/CinemaScene/migulogo");
            mgdbId = "";
            Titletext.text = "";
            TypeLogo.sprite = Resources.Load<Sprite>("UI/LivingBroadcast/00button_01");
        }
        else
        {
            Titletext.text = data.name;
            m_data = data;
            mgdbId = data.mgdbId;
            image.texture = null;
            TipsTexture.TipsType tipsType;
            // tip_code is parsed into a TipsTexture.TipsType; if it does not parse, the tips image
            // is hidden.
            if (Enum.TryParse(data.tip_code, out tipsType))
            {
                tips.gameObject.SetActive(true);
                tips.texture = TipsTexture.GetTexture(tipsType);
            }
            else
            {
                tips.gameObject.SetActive(false);
            }
            // Without an image the info lookup is skipped, so only the title and tips change and
            // the item's active state stays as it was.
            if (data.img != null)//排序项竖版图加载
            {
                m_bus.GetMgdbIdInfoData(mgdbId, (mgdb_data) =>
                {
                    // Unity's overloaded equality makes this true once the component has been
                    // destroyed, so a late callback does nothing.
                    if (this == null)
                    {
                        return;
                    }
                    GetStatePicture(ref TypeLogo, mgdb_data.startTime, mgdb_data.endTime);
                    rollText.text.text = mgdb_data.viceTitle;
                    mgdbInfo = mgdb_data;

                    // The picture request is nested in the info callback, so the item is shown
                    // only after both the info and the picture have arrived.
                    HTTPController.Instance.GetPicture(data.img, (pic) =>   //横版图
                    {
                        if (this == null)
                        {
                            return;
                        }
                        this.image.texture = pic;
                            gameObject.SetActive(true);
                    }, 0, 0);
                });
            }
        }
    }

    public void SetData(MgdbIdInfo data, bool Isdefault = false)
    {
        if (Isdefault)
        {
            image.texture = Resources.Load<Texture2D>("UI/CinemaScene/migulogo");
            mgdbId = "";
            Titletext.text = "";
            TypeLogo.sprite = Resources.Load<Sprite>("UI/LivingBroadcast/00button_01");
        }
        else
        {
            // Null data leaves the item's earlier content unchanged.
            if (data == null)
            {
                return;
            }
            // The state icon comes from the passed data's own times; this overload's callback does
            // not recompute it.
            GetStatePicture(ref TypeLogo, data.startTime, data.endTime);
            Titletext.text = data.title;
            mgdbId = data.mgdbId;
            Debug.LogWarning("mgdbId:" + mgdbId);
            image.texture = null;
            m_bus.GetMgdbIdInfoData(mgdbId, (mgdb_data) =>
            {
                if (this == null || mgdb_data == null)
                {
                    return;
                }
                rollText.text.text = mgdb_data.viceTitle;
                mgdbInfo = mgdb_data;
                // competitionType 1 selects the two-team layout with names, icons and score.
                if (data.competitionType == 1)
                {
                    combatContainer.gameObject.SetActive(true);
                    HTTPController.Instance.GetPicture(data.teamA.image, (pic) =>  //左侧队标
                    {
                        if (this == null)
                        {
                            return;
                        }
                        teamIconL.texture = pic;						
                        // The right icon is requested only after the left one arrives, and the
                        // item becomes visible only after both.
                        HTTPController.Instance.GetPicture(data.teamB.image, (picB) =>  //右侧队标
                        {
                            if (this == null)
                            {
                                return;
                            }
                            teamIconR.texture = picB;
                            gameObject.SetActive(true);
                        }, 0, 0);
                    }, 0, 0);
                    
                    teamNameL.text = data.teamA.name;
                    teamNameR.text = data.teamB.name;

                    // A score of "-1" is shown as "0"; for example, teamA "-1" and teamB "2" give
                    // "0:2".
                    score.text = $"{(data.teamA.score == "-1" ? "0" : data.teamA.score)}:{(data.teamB.score == "-1" ? "0" : data.teamB.score)}";
                }
                else//buff赛事海报
                {
                    // In the poster layout the item is shown at once, and the poster texture is
                    // filled in later.
                    combatContainer.gameObject.SetActive(false);
                    gameObject.SetActive(true);
                    HTTPController.Instance.GetPicture(data.competitionLogo, (picture) => //赛事主图
                    {
                        image.texture = picture;
                    }, 0, 0);
                }
            });
        }
    }
    public void OnImageClick()
    {
        // The info is fetched again on every click so that the state icon and isNotStart reflect
        // the time of the click, not the time of SetData.
        m_bus.GetMgdbIdInfoData(mgdbId, (mgdb_data) =>
        {
            if (this == null || mgdb_data == null)
            {
                return;
            }
            GetStatePicture(ref TypeLogo, mgdb_data.startTime, mgdb_data.endTime);
            mgdbInfo = mgdb_data;
            if (isNotStart)
            {
                LiveBroadcastWindow liveBroadcast = WindowManager.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST) as LiveBroadcastWindow;
                if (liveBroadcast != null)
                {
                    // DontHide is set on the live-broadcast window before the appointment page
                    // opens over it.
                    liveBroadcast.DontHide = true;
                }
                WindowManager.Instance.ShowPage(PageID.APPOINTMENT, new Vector3(0f, 0f, -100f), Quaternion.identity, Vector3.one);

                // When teamNameL is null the details come from m_data; otherwise they come from
                // the fetched info, using its low-resolution horizontal image and its vice title
                // as the name.
                if (teamNameL == null)//buff赛事海报
                {
                    AppointmentDetailsWindow appDetails = WindowManager.Instance.GetWindowFromPageID(PageID.APPOINTMENT) as AppointmentDetailsWindow;
                    if (appDetails != null)
                    {
                        LivingNoticePostData data = new LivingNoticePostData();
                        data.img = m_data.img;
                        data.mgdbId = m_data.mgdbId;
                        data.name = m_data.name;
                        data.title = m_data.title;
                        appDetails.SetData(data);
                    }
                }
                else
                {
                    AppointmentDetailsWindow appDetails = WindowManager.Instance.GetWindowFromPageID(PageID.APPOINTMENT) as AppointmentDetailsWindow;
                    if (appDetails != null)
                    {
                        LivingNoticePostData data = new LivingNoticePostData();
                        data.img = mgdbInfo.img.lowResolutionH;
                        data.mgdbId = mgdbInfo.mgdbId;
                        data.name = mgdbInfo.viceTitle;
                        data.title = mgdbInfo.title;
                        appDetails.SetData(data);
                    }
                }
                
            }
            else
            {
                LiveBroadcastWindow liveBroadcast = WindowManager.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST) as LiveBroadcastWindow;
                if (liveBroadcast != null)
                {
                    // For events that are live or over, DontRefresh is set on the live window, a
                    // play source is saved with the info's pId and mgdbId, and the theatre page
                    // opens.
                    liveBroadcast.DontRefresh = true;
                }
                VideoSourceAdapter.Create().SetContId(mgdbInfo.pId).
                    SetMgdbId(mgdbInfo.mgdbId).
                    SetSourceEnum(PlaySourceEnum.MatchUndefine).
                    Save();
                WindowManager.Instance.ShowPage(PageID.THEATRE);
            }
        });
    }
    private void OnAppointment()
    {
        // The appointment button behaves exactly like a click on the item.
        OnImageClick();
    }
    /// <summary>
    /// Compares millisecond timestamps. With start 1000 and end 2000, a time of 1500 shows the live
    /// icon, 2500 shows the past icon, and 500 shows the future icon and sets isNotStart; a time
    /// exactly equal to start or end also falls into the future branch.
    /// </summary>
    private void GetStatePicture(ref Image img,long startTime,long endTime)
    {
        long time = CommonUtils.GetTimeStampMiliseconds();
        isNotStart = false;
        if (endTime < time)//过去
        {
            img.sprite = Resources.Load<Sprite>("UI/LivingBroadcast/00button_04");
        }
        else if(startTime < time && endTime > time)//现在
        {
            img.sprite = Resources.Load<Sprite>("UI/LivingBroadcast/00button_03");
        }
        else//未来
        {
            img.sprite = Resources.Load<Sprite>("UI/LivingBroadcast/00button_06");
            isNotStart = true;
        }
    }

    /// <summary>
    /// Waits for the end of the frame, then loads the URL into image; an empty or null URL loads
    /// nothing.
    /// </summary>
    private IEnumerator HttpGetPicture(string url)
    {
        yield return new WaitForEndOfFrame();
        if (!string.IsNullOrEmpty(url))
        {
            HTTPController.Instance.GetPicture(url, (pic) =>
            {
                if (this == null)
                {
                    return;
                }
                this.image.texture = pic;
            }, 0, 0);
        }
    }

    /// <summary>
    /// Same lookup as the click path, run after the end of the frame: it sets the state icon, the
    /// vice title and mgdbInfo.
    /// </summary>
    private IEnumerator GetMgdbIdInfoData(string mgdbId)
    {
        yield return new WaitForEndOfFrame();
        m_bus.GetMgdbIdInfoData(mgdbId, (mgdb_data) =>
        {
            if (this == null)
            {
                return;
            }
            GetStatePicture(ref TypeLogo, mgdb_data.startTime, mgdb_data.endTime);
            rollText.text.text = mgdb_data.viceTitle;
            mgdbInfo = mgdb_data;
        });
    }

    /// <summary>
    /// Like GetMgdbIdInfoData but leaves the state icon and isNotStart untouched.
    /// </summary>
    private IEnumerator GetMgdbIdInfoDataMatch(string mgdbId)
    {
        yield return new WaitForEndOfFrame();
        m_bus.GetMgdbIdInfoData(mgdbId, (mgdb_data) =>
        {
            if (this == null)
            {
                return;
            }
            rollText.text.text = mgdb_data.viceTitle;
            mgdbInfo = mgdb_data;
        });
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (ItemClickButton != null)
        {
            // The click button receives raycasts only while the pointer is over the item;
            // OnPointerExit switches this off again.
            ItemClickButton.GetComponent<Image>().raycastTarget = true;
        }
        if (titleRoll != null)
        {
            // The title starts scrolling on hover and is reset when the pointer leaves.
            titleRoll.Begin(0);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (ItemClickButton != null)
        {
            ItemClickButton.GetComponent<Image>().raycastTarget = false;
        }
        if (titleRoll != null)
        {
            titleRoll.Reset();
        }
    }
}
