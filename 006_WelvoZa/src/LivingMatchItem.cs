/*
 * A match or show tile. SetData resets the tile, then asks LivingBusiness for the full info by
 * mgdbId. In the callback it stores the info as Data, writes the subtitle and an HH:mm–HH:mm time
 * range, and picks an upcoming, live or replay badge from millisecond timestamps. It then draws
 * either a team-versus-team layout or a competition logo, and highlights the tile when its pId
 * matches the playing video. Clicks do nothing until that info arrives. While enabled, the tile
 * listens for an unselect message that clears its highlight.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LivingMatchItem : ItemBase<MgdbIdInfo>, IPointerDownHandler, IPointerUpHandler
{
    public Text title;
    public Text subTitle;
    public Text timeTxt;

    public Image commingImg;
    public Image livingImg;
    public Image playBackImg;

    public RawImage poster;

    public GameObject combatContainer;  //比赛时显示A队图标 VS B队图标
    public RawImage teamL;              //A队图标
    public RawImage teamR;              //B队图标
    public Text score;                  //进球数

    public Texture textureDefault;

    public GameObject selectImg;  //被选的button

    private Action<MgdbIdInfo> onItemClick;

    /// <summary>
    /// Fetched on the first SetData and reused afterwards.
    /// </summary>
    private LivingBusiness livingBusiness;

    /// <summary>
    /// The entry as passed in. Teams, title, logo and competition type are read from it, while the
    /// times and pId come from the fetched Data.
    /// </summary>
    private MgdbIdInfo matchData;

    public override void SetData(MgdbIdInfo data)
    {

        if (livingBusiness == null)
        {
            livingBusiness = BusinessManager.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        }
        matchData = data;
        // The tile is blanked before the asynchronous lookup, so it shows no earlier content while
        // the lookup is pending.
        HideImageTip();
        poster.texture = textureDefault;
        combatContainer.gameObject.SetActive(false);
        title.text = string.Empty;
        subTitle.text = string.Empty;

        livingBusiness.GetMgdbIdInfoData(matchData.mgdbId, (MgdbIdInfo mgdbInfo) =>
        {
            // Data is set only here, so it stays null until the lookup returns.
            Data = mgdbInfo;
            subTitle.text = mgdbInfo.viceTitle;
            var startDateTime = CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdbInfo.startTime);
            var endDateTime = CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdbInfo.endTime);
            timeTxt.text = startDateTime.ToString("HH:mm") + "-" + endDateTime.ToString("HH:mm");
            var nowTimeStamp = CommonUtils.GetTimeStampMiliseconds();
            Debug.LogFormat("DORROVO startDateTime:{0} endDateTime:{1} nowTimeStamp:{2}", mgdbInfo.startTime, mgdbInfo.endTime, nowTimeStamp);
            // For example, with start 1000, end 2000 and now 1500, the tile is live; with now 500
            // it is upcoming; with now 2500 it is a replay. A time exactly equal to start or end
            // also counts as live.
            if (Data.startTime > nowTimeStamp)
            {
                ShowCommingSoonImg();
            }
            else if (nowTimeStamp > Data.endTime)
            {
                ShowPlayBackImg();
            }
            else
            {

                ShowLivingImg();

            }

            // Competition type 1 clears the poster and shows the two team icons, the team names
            // and the score instead.
            if (matchData.competitionType == 1)
            {
                poster.texture = null;
                combatContainer.gameObject.SetActive(true);
                HTTPController.Instance.GetPicture(matchData.teamA.image,
               (Texture2D texture) =>
               {
                   teamL.texture = texture;
               });
                HTTPController.Instance.GetPicture(matchData.teamB.image,
                    (Texture2D texture) =>
                    {
                        teamR.texture = texture;
                    });
                title.text = matchData.teamA.name + "VS" + matchData.teamB.name;
                // For example, scores "-1" and "2" are shown as "0:2".
                score.text = string.Format("{0}:{1}", matchData.teamA.score == "-1" ? "0" : matchData.teamA.score, matchData.teamB.score == "-1" ? "0" : matchData.teamB.score);//得分为-1时显示0
            }
            else
            {
                HTTPController.Instance.GetPicture(matchData.competitionLogo,
                (Texture2D texture) =>
                {
                    poster.texture = texture;
                });

                title.text = matchData.title;
            }

            // The tile is first unselected and then selected only when its pId equals the contId
            // of the current video. When there is no current video, the comparison is against
            // null.
            SetButtonUnSelect();
            if (Data.pId == VideoSourceAdapter.GetCurrentVideo()?.contId)
            {
                SetButtonSelect();
            }
        });
    }

    
    public void SetButtonSelect()
    {
        selectImg.SetActive(true);

    }

    public void SetButtonUnSelect()
    {
        selectImg.SetActive(false);

    }


    public void SetOnItemClick(System.Action<MgdbIdInfo> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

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
    /// Once the info has arrived the click always fires, but the tile is highlighted only when the
    /// item has started. Upcoming items stay unselected.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        // Ignores clicks made before the lookup has filled Data.
        if (Data == null)
        {
            return;
        }
        onItemClick?.Invoke(Data);
        long nowstamp = CommonUtils.GetTimeStampMiliseconds();
        if (Data.startTime <= nowstamp)
        {
            SetButtonSelect();
        }
    }

    public void OnEnable()
    {
        // Registration is tied to OnEnable and removal to OnDisable, so only enabled tiles react
        // to the unselect message.
        SingletonMono<MessageCenter>.Instance.RegistMessage("LIVE_MATCH_AND_SHOW_UNSELECT", OnGetUnSelectMessage);
    }

    public void OnDisable()
    {
        SingletonMono<MessageCenter>.Instance.UnRegistMessage("LIVE_MATCH_AND_SHOW_UNSELECT", OnGetUnSelectMessage);
    }

    private void OnGetUnSelectMessage(AbstractMessage message)
    {
        Debug.Log("DORROVO OnGetUnSelectMessage");
        SetButtonUnSelect();
    }
}
