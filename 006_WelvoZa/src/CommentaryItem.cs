/*
 * One entry in a list of alternative commentary streams for a live program. SetData fills in
 * titles cut to fit with an ellipsis, narrator names and portraits, and picks a single-portrait or
 * multi-portrait layout. The program that is already playing is tinted blue. Without narrator
 * info, the program's own picture is shown instead. Clicking switches the player to this program
 * after working out its start and end times, or shows a tip with the start time in the parent
 * panel if the program has not started yet.
 */
using System;
using LivingNarratorInfoModel = LivingNarratorInfo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;
using UnityEngine.EventSystems;
using SolvaLin;
using System.Linq;

public class CommentaryItem : MonoBehaviour
{

    public List<RawImage> PortraitImageList;
    public GameObject MorePortrait;
    public Text MoreVideoName;
    public Text MorePortraitName;
    public GameObject SinglePortrait;
    public Text SingleVideoName;
    public Text SinglePortraitName;
    public Button ItemBtn;
    public LivingRecommendDataModel LivingRecommendDataModel;
    private List<LivingNarratorInfoModel> NarratorInfo;
    private MoreAspectsPanel moreAspectsPanel;

    public void SetData(MoreAspectsPanel moreaspectsPanel, LivingRecommendDataModel livingRecommendDataModel)
    {
        moreAspectsPanel = moreaspectsPanel;
        LivingRecommendDataModel = livingRecommendDataModel;
        SetTextWithEllipsis(MoreVideoName, LivingRecommendDataModel.subTitle);
        SetTextWithEllipsis(SingleVideoName, LivingRecommendDataModel.subTitle);
        NarratorInfo = LivingRecommendDataModel.narratorInfo;
        ItemBtn.onClick.AddListener(AspectButtonClick);
        if (NarratorInfo == null)
        {
            NoNarratorInfo();
            return;
        }
        // Each pass overwrites both labels, so they end up holding the last narrator's name.
        foreach (LivingNarratorInfoModel item in NarratorInfo)
        {
            this.MorePortraitName.text = item.portraitName + " ";
            this.SinglePortraitName.text = item.portraitName + " ";
        }

        
        // Highlights the entry whose pID equals the current video's contId; AspectButtonClick
        // returns early for that same entry.
        if (LivingRecommendDataModel.pID == VideoSourceAdapter.currentVideo.contId)
        {
            Color color;
            ColorUtility.TryParseHtmlString("#22AAF7", out color);
            this.MoreVideoName.color = color;
            this.MorePortraitName.color = color;
            this.SingleVideoName.color = color;
            this.SinglePortraitName.color = color;
        }
        // One portrait slot per narrator, so PortraitImageList needs at least as many images as
        // there are narrators.
        for (int i = 0; i < NarratorInfo.Count; i++)
        {
            SetTexture(NarratorInfo[i].portraitUrl, PortraitImageList[i]);
        }

        // The last portrait slot is shown only when there are two or more narrators.
        if (NarratorInfo.Count>1)
        {
            PortraitImageList.Last().gameObject.SetActive(true);
        }
        else
        {
            PortraitImageList.Last().gameObject.SetActive(false);
        }
        if (NarratorInfo != null && NarratorInfo.Count > 1)
        {
            MorePortrait.SetActive(true);
            SinglePortrait.SetActive(false);
        }
        else
        {
            SinglePortrait.SetActive(true);
            MorePortrait.SetActive(false);
        }

    }

    private void NoNarratorInfo()
    {
        PortraitImageList.Last().gameObject.SetActive(false);
        // Puts the program's low-resolution picture into the first portrait slot and leaves the
        // narrator name blank.
        SetTexture(LivingRecommendDataModel.h5pic.lowResolutionH, PortraitImageList.First());
        this.SinglePortraitName.text = "";
        SinglePortrait.SetActive(true);
        MorePortrait.SetActive(false);
        if (LivingRecommendDataModel.pID == VideoSourceAdapter.currentVideo.contId)
        {
            Color color;
            ColorUtility.TryParseHtmlString("#22AAF7", out color);
            this.MoreVideoName.color = color;
            this.MorePortraitName.color = color;
            this.SingleVideoName.color = color;
            this.SinglePortraitName.color = color;
        }
    }

    private void SetTexture(string picsPath, RawImage image)
    {
        // The texture is fetched asynchronously; a null result leaves the image's current texture
        // in place.
        RequestCenter.GetTexture(picsPath, (texture) =>
        {
            if (texture != null)
            {
                image.texture = texture;
                Helper.SetSquareTextureSize(texture, image, false);
            }
        });
    }

    void AspectButtonClick()
    {
      if(LivingRecommendDataModel.pID == VideoSourceAdapter.currentVideo.contId)
        {
            return;
        }
        // Slot times win when positive, then the program's own times, then the current video's.
        // For example, soltStartTime 0 with startTime 5000 gives 5000, and if both are 0 the
        // current video's startTime is used.
        long startTime = LivingRecommendDataModel.soltStartTime > 0 ? LivingRecommendDataModel.soltStartTime : LivingRecommendDataModel.startTime;
        long endTime = LivingRecommendDataModel.soltEndTime > 0 ? LivingRecommendDataModel.soltEndTime : LivingRecommendDataModel.endTime;
        startTime = startTime > 0 ? startTime : VideoSourceAdapter.currentVideo.startTime;
        endTime = endTime > 0 ? endTime : VideoSourceAdapter.currentVideo.endTime;

        // A start time in the future only shows a three-second tip with the month, day and HH:mm
        // start, and does not switch streams.
        if (startTime > CommonUtils.GetTimeStampMiliseconds())
        {
            DateTime datetime = CommonUtils.ParseMilisecondsTimeStampToDateTime(startTime);
            string str = string.Format("{0}月{1}日 {2} 开始直播", datetime.Month, datetime.Day, datetime.ToString("HH:mm"));
            moreAspectsPanel.ShowAspectTip(str, 3f);
            return;
        }

        // After logging the jump, the current video takes this program's name and times. The old
        // frame and time display are cleared, and content data is requested with GetVideoPlayUrl
        // as the callback before the UI is hidden.
        ksLogJumpDetailPageEvent(LivingRecommendDataModel.pID, LivingRecommendDataModel.name);
        VideoSourceAdapter.currentVideo.SetName(LivingRecommendDataModel.name);
        VideoSourceAdapter.currentVideo.startTime = startTime;
        VideoSourceAdapter.currentVideo.endTime = endTime;
        MediaPlayerManager.Instance.ClearMediaMeshTexture();
        VideoWindowManager.Instance.CurrentUIManager.ClearVideoTime();
        VideoWindowManager.Instance.GetVideoContentData(LivingRecommendDataModel.pID, VideoWindowManager.Instance.GetVideoPlayUrl);
        VideoWindowManager.Instance.CurrentUIManager.Hide();
    }

    private void ksLogJumpDetailPageEvent(string programId, string programName)
    {
        // No event is sent without a program id; a missing name is sent as an empty string.
        if (string.IsNullOrEmpty(programId))
        {
            return;
        }

        if (string.IsNullOrEmpty(programName))
        {
            programName = "";
        }
        Dictionary<string, object> extra = new Dictionary<string, object>();
        // The event carries the current video's mgdbId and uses the current player page id for
        // both location and pageId.
        extra.Add("mgdbID", VideoSourceAdapter.currentVideo.mgdbId);
        BraraTix.SendCustomEvent(new JumpDetailPageEvent()
        {
            @params = new JumpDetailPageEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                pageId = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = programId,
                programName = programName,
                extra = extra
            }
        });
    }

    public static void SetTextWithEllipsis(Text textComponent, string value)
    {
        // The original value must not be null. Non-breaking spaces stop the generator from
        // wrapping at spaces. The text is laid out with the component's own settings for its rect,
        // and characterCountVisible is how many characters fit. For example, a 30-character title
        // where 20 fit becomes the first 20 characters plus "…".
        value = value.Replace(" ", "\u00A0"); // 保持空格
        TextGenerator textGen = new TextGenerator();
        RectTransform rectTransform = textComponent.GetComponent<RectTransform>();
        TextGenerationSettings generationSettings = textComponent.GetGenerationSettings(rectTransform.rect.size);
        textGen.Populate(value, generationSettings);

        int charCountInLimit = textGen.characterCountVisible;
        string newText = value;
        if (value.Length > charCountInLimit)
        {
            newText = value.Substring(0, charCountInLimit);
            newText += "…";
        }
        textComponent.text = newText;
    }
}
