/*
 * Renders one show post whose details come from a second, asynchronous lookup by mgdbId. SetData
 * sets the poster and hides every state badge at once. When the lookup answers, the callback fills
 * the title, subtitle and time range, picks the coming, living or playback badge, sets the
 * selection mark and caches the result for clicks. While enabled, the item listens for a shared
 * unselect message that clears its mark.
 */
using LivingShowPostData = LivingNoticePostData;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using IxvoRa.Class;
public class LivingShowItem : ItemBase<LivingShowPostData>, IPointerDownHandler, IPointerUpHandler
{
    public Text title;
    public Text subTitle;
    public Text timeTxt;
    public Image commingImg;
    public Image livingImg;
    public Image playBackImg;
    public RawImage poster;
    public GameObject selectImg;
    /// <summary>
    /// Fetched from the business manager on the first SetData and reused afterwards.
    /// </summary>
    private LivingBusiness livingBusiness;
    // 세트하면 자동으로 로딩
    public override void SetData(LivingShowPostData data)
    {
        OnHighLightEvent.Get(gameObject, false).onHighLight = OnButtonHighLight;
        if (livingBusiness == null)
        {
            livingBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        }
        Data = data;
        HTTPController.Instance.GetPicture(data.img, (texture2D) => { poster.texture = texture2D; });
        // No badge shows until the lookup answers.
        HideImageTip();

        livingBusiness.GetMgdbIdInfoData(Data.mgdbId, delegate (MgdbIdInfo mgdbInfo)
        {
            // Cached so OnPointerUp can report it without another lookup.
            mgdbInfoData = mgdbInfo;
            title.text = mgdbInfoData.title;
            subTitle.text = mgdbInfo.viceTitle;
            var startTime = CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdbInfo.startTime);
            var endTime = CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdbInfo.endTime);
            // Times are formatted as hours and minutes, e.g. 19:30-21:00.
            timeTxt.text = startTime.ToString("HH:mm") + "-" + endTime.ToString("HH:mm");
            long currentTimeStamp = CommonUtils.GetTimeStampMiliseconds();

            // comming
            // living
            // playback
            if (mgdbInfoData.startTime > currentTimeStamp)
            {
                ShowCommingSoonImg();
            }
            else if (currentTimeStamp > mgdbInfo.endTime)
            {
                ShowPlayBackImg();
            }
            else
            {
                ShowLivingImg();
            }

            SetButtonUnSelect();
            // The comparison uses the looked-up pId, not a field of the post.
            if (mgdbInfoData.pId == VideoSourceAdapter.GetCurrentVideo()?.contId)
            {
                SetButtonSelect();
            }
        });
    }


    /// <summary>
    /// 设置选中
    /// </summary>
    public void SetButtonSelect()
    {
        selectImg.SetActive(true);
    }

    public void SetButtonUnSelect()
    {
        selectImg.SetActive(false);
    }

    Action<MgdbIdInfo> onItemClick;
    public void SetOnItemClick(Action<MgdbIdInfo> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Null until the first lookup answers; OnPointerUp branches on it.
    /// </summary>
    MgdbIdInfo mgdbInfoData;

    private void HideImageTip()
    {
        commingImg.gameObject.SetActive(false);
        livingImg.gameObject.SetActive(false);
        playBackImg.gameObject.SetActive(false);
    }

    private void ShowCommingSoonImg()
    {
        commingImg.gameObject.SetActive(true);
        livingImg.gameObject.SetActive(false);
        playBackImg.gameObject.SetActive(false);
    }

    private void ShowLivingImg()
    {
        commingImg.gameObject.SetActive(false);
        livingImg.gameObject.SetActive(true);
        playBackImg.gameObject.SetActive(false);
    }

    private void ShowPlayBackImg()
    {
        commingImg.gameObject.SetActive(false);
        livingImg.gameObject.SetActive(false);
        playBackImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// On enter, both title and subtitle start scrolling from their own y. Otherwise, each one is
    /// moved back to x = 0 only if it has shifted off zero in x or z.
    /// </summary>
    private void OnButtonHighLight(GameObject go, bool isEnter)
    {
        if (isEnter && go == gameObject)
        {

            // 增加跑马灯
            RollText titleRt = title.GetComponent<RollText>();
            RollText subTitleR = subTitle.GetComponent<RollText>();
            titleRt.Begin(title.rectTransform.anchoredPosition3D.y);
            subTitleR.Begin(subTitle.rectTransform.anchoredPosition3D.y);
        }
        else
        {
            if (title.rectTransform.anchoredPosition3D != new Vector3(0, title.rectTransform.anchoredPosition3D.y, 0))
            {
                title.GetComponent<RollText>().Reset(new Vector2(0, title.rectTransform.anchoredPosition3D.y));
            }


            if (subTitle.rectTransform.anchoredPosition3D != new Vector3(0, subTitle.rectTransform.anchoredPosition3D.y, 0))
            {
                subTitle.GetComponent<RollText>().Reset(new Vector2(0, subTitle.rectTransform.anchoredPosition3D.y));
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // With cached details the click is reported at once. The callback runs before the mark, so
        // a cell that clears all marks leaves this one set.
        if (mgdbInfoData != null)
        {
            onItemClick?.Invoke(mgdbInfoData);
            SetButtonSelect();
        }
        else
        {
            // Details are not yet cached, so both the click and the mark wait for a fresh lookup.
            livingBusiness.GetMgdbIdInfoData(Data.mgdbId, delegate (MgdbIdInfo mgdbInfo)
            {
                onItemClick?.Invoke(mgdbInfo);
                SetButtonSelect();
            });
        }
    }

    #region MESSAGE

    /// <summary>
    /// 작은 클립 취소
    /// </summary>
    /// <param name="message"></param>
    private void OnGetUnSelectMessage(AbstractMessage message)
    {
        Debug.Log("DBG OnGetUnSelectMessage");
        SetButtonUnSelect();
    }

    /// <summary>
    /// 주입
    /// </summary>
    public void OnEnable()
    {
        // Registered on enable and removed on disable under the same message name, so only active
        // items react to it.
        SingletonMono<MessageCenter>.Instance.RegistMessage("LIVE_MATCH_AND_SHOW_UNSELECT", OnGetUnSelectMessage);
    }

    /// <summary>
    /// 주출
    /// </summary>
    public void OnDisable()
    {
        SingletonMono<MessageCenter>.Instance.UnRegistMessage("LIVE_MATCH_AND_SHOW_UNSELECT", OnGetUnSelectMessage);
    }

    #endregion
}
