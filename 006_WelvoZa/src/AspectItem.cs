/*
 * Shows one recommended program in a list of related programs and switches playback to it when its
 * button is clicked. SetData stores the panel and data model, fits the name to the label, and
 * highlights the name when the model's pID equals the playing content id. It then starts loading
 * the low-resolution picture. SetLiveImage runs on enable and again after the picture arrives, and
 * picks the image by comparing the effective start and end times with the current millisecond
 * timestamp. Clicking a program that has not started shows a start-time tip instead of switching.
 */
using WelvoZa;
using IxvoRa.Class;
using SolvaLin;
using System;
using System.Collections.Generic;
using CyriNia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 更多同类
/// </summary>
public class AspectItem : MonoBehaviour
{
    public Sprite ComingSoonSprite;
    public Sprite OveredSprite;

    public RawImage DefaultImage;
    public RawImage VideoRawImage;
    public Text VideoName;
    public Button AspectButton;
    private Texture2D texture2D;


    public LivingRecommendDataModel LivingRecommendDataModel;
    private MoreAspectsPanel moreAspectsPanel;


    void Start()
    {

    }
    public void SetData(MoreAspectsPanel moreaspectsPanel, LivingRecommendDataModel livingRecommendDataModel)
    {
        moreAspectsPanel = moreaspectsPanel;
        this.LivingRecommendDataModel = livingRecommendDataModel;
        // Truncation measures against the label's current rect size, so the cut matches the
        // label's layout at the moment of this call.
        SetTextWithEllipsis(VideoName, this.LivingRecommendDataModel.name);
        if (this.LivingRecommendDataModel.pID == VideoSourceAdapter.currentVideo.contId)
        {
            Color color;
            ColorUtility.TryParseHtmlString("#22AAF7", out color); ;
            VideoName.color = color;
        }
        // The null-conditional access passes null to GetTexture when h5pic is missing, which takes
        // its no-picture branch.
        GetTexture(this.LivingRecommendDataModel?.h5pic?.lowResolutionH);
        AspectButton.onClick.AddListener(AspectButtonClick);
    }
    private void AspectButtonClick()
    {
        // Clicking the item that is already playing does nothing.
        if (LivingRecommendDataModel.pID == VideoSourceAdapter.currentVideo.contId)
        {
            return;
        }

        // Positive slot times take precedence over the program's own times, and the next step
        // falls back to the current video's times. Example: soltStartTime 0, startTime 0 and a
        // current video startTime of 5000 give a startTime of 5000.
        long startTime = LivingRecommendDataModel.soltStartTime > 0 ? LivingRecommendDataModel.soltStartTime : LivingRecommendDataModel.startTime;
        long endTime = LivingRecommendDataModel.soltEndTime > 0 ? LivingRecommendDataModel.soltEndTime : LivingRecommendDataModel.endTime;

        startTime = startTime > 0 ? startTime : VideoSourceAdapter.currentVideo.startTime;
        endTime = endTime > 0 ? endTime : VideoSourceAdapter.currentVideo.endTime;

        // A start still in the future blocks the switch, and the tip shows the month, the day and
        // the HH:mm time of that start.
        if (startTime > CommonUtils.GetTimeStampMiliseconds())
        {
            DateTime time = CommonUtils.ParseMilisecondsTimeStampToDateTime(startTime);
            string context = String.Format("{0}月{1}日 {2} 开始直播", time.Month, time.Day, time.ToString("HH:mm"));
            moreAspectsPanel.ShowAspectTip(context, 3f);
            return;
        }

        this.ksLogJumpDetailPageEvent(LivingRecommendDataModel.pID, LivingRecommendDataModel.name);

        // The current video's times and name are overwritten before the new content is requested,
        // so they describe the new program from this point on.
        VideoSourceAdapter.currentVideo.startTime = startTime;
        VideoSourceAdapter.currentVideo.endTime = endTime;
        VideoSourceAdapter.currentVideo.SetName(LivingRecommendDataModel.name);

        MediaPlayerManager.Instance.ClearMediaMeshTexture();
        VideoWindowManager.Instance.CurrentUIManager.ClearVideoTime();
        // Content for the new pID is requested with GetVideoPlayUrl as the callback, after the old
        // frame texture and the time display have been cleared.
        VideoWindowManager.Instance.GetVideoContentData(LivingRecommendDataModel.pID, VideoWindowManager.Instance.GetVideoPlayUrl);
        VideoWindowManager.Instance.CurrentUIManager.Hide();
    }
    /// <summary>
    /// Uses the same slot-first time choice as the click handler, but with no fallback to the
    /// current video. A future start shows ComingSoonSprite and hides the default image. A start
    /// before now with an end after now shows the loaded texture, which may still be null. A
    /// program that has ended keeps whatever texture is already set.
    /// </summary>
    private void SetLiveImage()
    {
        long startTime = LivingRecommendDataModel.soltStartTime > 0 ? LivingRecommendDataModel.soltStartTime : LivingRecommendDataModel.startTime;
        long endTime = LivingRecommendDataModel.soltEndTime > 0 ? LivingRecommendDataModel.soltEndTime : LivingRecommendDataModel.endTime;

        if (startTime > CommonUtils.GetTimeStampMiliseconds())
        {
            DefaultImage.gameObject.SetActive(false);
            VideoRawImage.texture = ComingSoonSprite.texture;
        }

        if (startTime < CommonUtils.GetTimeStampMiliseconds() && endTime > CommonUtils.GetTimeStampMiliseconds())
        {
            VideoRawImage.texture = texture2D;
        }
    }
    private void GetTexture(string picsPath)
    {

        // With no picture path, the live image is chosen right away and the default image is
        // hidden.
        if (string.IsNullOrEmpty(picsPath))
        {
            this.SetLiveImage();
            DefaultImage.gameObject.SetActive(false);
            return;
        }
        RequestCenter.GetTexture(picsPath, (Texture2D texture) =>
        {
            // A null texture leaves the images untouched. A loaded texture is kept in texture2D,
            // and SetLiveImage then runs so that a program that has not started still shows
            // ComingSoonSprite over it.
            if (texture != null)
            {
                texture2D = texture;
                VideoRawImage.texture = texture2D;
                DefaultImage.gameObject.SetActive(false);
                SetLiveImage();
            }
        }, null, true);
    }

    void OnEnable()
    {
        SetLiveImage();
    }
    void Update()
    {

    }

    private void ksLogJumpDetailPageEvent(string programId, string programName)
    {
        // No event is sent without a program id, and a null name is sent as an empty string.
        if (string.IsNullOrEmpty(programId))
        {
            return;
        }
        if (string.IsNullOrEmpty(programName))
        {
            programName = "";
        }

        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("mgdbID", VideoSourceAdapter.currentVideo.mgdbId);

        // location and pageId both carry the current player page id, and extra carries the current
        // video's mgdbID.
        BraraTix.SendCustomEvent(new JumpDetailPageEvent()
        {
            @params = new JumpDetailPageEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                pageId = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = programId,
                programName = programName,
                extra = dictionary
            }
        });
    }

    public static void SetTextWithEllipsis(Text textComponent, string value)
    {

        value = value.Replace(" ", "\u00A0"); //将半角空格替换为不换行空格

        TextGenerator textgen = new TextGenerator();
        RectTransform rectTransform = textComponent.GetComponent<RectTransform>();

        TextGenerationSettings textGenerationSettings = textComponent.GetGenerationSettings(rectTransform.rect.size);
        textgen.Populate(value, textGenerationSettings);

        // characterCountVisible is how many characters fit the rect size. Example: a 20-character
        // name of which 12 fit becomes its first 12 characters plus an ellipsis.
        int lineCount = textgen.characterCountVisible;

        string newContent = value;

        if (value.Length > lineCount)
        {
            newContent = value.Substring(0, lineCount);
            newContent += "…";
        }
        textComponent.text = newContent;
    }
}
