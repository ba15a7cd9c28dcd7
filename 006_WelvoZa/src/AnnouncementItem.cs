/*
 * A card in the live broadcast list that shows one upcoming event notice and opens its appointment
 * details page when clicked. Initialized must run first, because it wires the click handler and
 * fetches the business object that SetData later uses. SetData stores the notice and loads its
 * picture. Only after the picture arrives does it request the event info, write start time and
 * title, and activate the card. Hovering enables the button's raycast and starts the title scroll,
 * and leaving undoes both.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IxvoRa.Class;

public class AnnouncementItem : LiveBroadcastItemBase
{
    public RawImage Image;
    public Button BtnShowAppointMentDetailsWindow;
    public Text Title;
    public RollText rollTextTitle;
    private LivingBusiness m_bus;
    public RawImage tips;


    //为了节目预发
    private string mgdbId;

    private LivingNoticePostData m_data;

    public override void Initialized()
    {
        base.Initialized();
        BtnShowAppointMentDetailsWindow.onClick.AddListener(OnBtnShowDetails);
        m_bus = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);

    }
    public void SetData(LivingNoticePostData data)
    {
        //设置节目预约赛事的图片，赛事 赛事信息 预约房间的id
        this.mgdbId = data.mgdbId;
        m_data = data;

        HTTPController.Instance.GetPicture(data.img, pic =>
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // picture that arrives after the card is gone is dropped before any field is touched.
            if (this == null)
            {
                return;
            }
            this.Image.texture = pic;
            m_bus.GetMgdbIdInfoData(mgdbId, mgdb_data =>
            {
                if (this == null)
                {
                    return;
                }
                // startTime is a millisecond timestamp; it is converted to a DateTime, formatted
                // down to seconds and followed by a fixed label.
                var time = CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdb_data.startTime).ToString("MM月dd日HH时mm分ss秒");

                rollText.text.text = time + "直播";
                Title.text = mgdb_data.title;

                this.gameObject.SetActive(true);
            });
        }, 0, 0);
        // The badge shows only when tip_code parses to a TipsType name; any other value hides it,
        // so a reused card does not keep an earlier badge.
        TipsTexture.TipsType tipsType;
        if (Enum.TryParse(data.tip_code, out tipsType))
        {
            tips.gameObject.SetActive(true);
            tips.texture = TipsTexture.GetTexture(tipsType);

        }
        else
        {
            tips.gameObject.SetActive(false);
        }

    }
    public void OnBtnShowDetails()
    {
        // The broadcast page is flagged DontHide before the details page is shown over it; the
        // details page is then looked up and given the stored notice, from which it requests its
        // own event info.
        LiveBroadcastWindow window = Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST) as LiveBroadcastWindow;
        if (window != null)
        {
            window.DontHide = true;
        }
        Singleton<WindowManager>.Instance.ShowPage(PageID.APPOINTMENT, new Vector3(0, 0, -100), Quaternion.identity, Vector3.one);

        AppointmentDetailsWindow appointmentWindow = Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.APPOINTMENT) as AppointmentDetailsWindow;
        if (appointmentWindow != null)
        {
            appointmentWindow.SetData(m_data);
        }

    }

    private IEnumerator GetHttpPicture(string url)
    {
        yield return new WaitForEndOfFrame();
        HTTPController.Instance.GetPicture(url, pic =>
        {
            if (this == null)
            {
                return;
            }
        }, 0, 0);
    }

    /// <summary>
    /// Fills the same texts as the nested callback in SetData, one frame later, but without loading
    /// the picture or activating the card.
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
            var time = CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdb_data.startTime).ToString("MM月dd日HH时mm分ss秒");
            rollText.text.text = time + "直播";
            Title.text = mgdb_data.title;
        });

    }

    public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        if (BtnShowAppointMentDetailsWindow != null)
        {
            // The button catches raycasts only while the pointer is over the card; OnPointerExit
            // turns this off again.
            BtnShowAppointMentDetailsWindow.GetComponent<Image>().raycastTarget = true;
        }


        if (rollTextTitle != null)
        {
            rollTextTitle.Begin(0f);
        }
    }


    public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerExit(eventData);


        if (BtnShowAppointMentDetailsWindow != null)
        {
            BtnShowAppointMentDetailsWindow.GetComponent<Image>().raycastTarget = false;
        }

        if (rollTextTitle != null)
        {
            rollTextTitle.Reset();
        }

    }

}
