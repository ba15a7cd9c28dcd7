using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

/// <summary>
/// One row of the cardboard explanation menu: another view (type 0), a replay (1) or a commentary
/// (2) of the live programme. Clicking it plays that programme unless it is already playing.
/// </summary>
public class CardBoardExplanationItem : EnhancedScrollerCellView
{
    public Text title;
    public Text subTitle;
    public RawImage poster;
    public GameObject selectImg;
    public Button playButton;
    public Texture defaultTexture;

    private LivingRecommendDataModel data;
    private int type;

    public void SetData(LivingRecommendDataModel data, int type)
    {
        this.data = data;
        this.type = type;
        title.text = data.name;
        // Commentaries are told apart by their commentators.
        subTitle.text = type == 2 ? GetNarratorNames(data.narratorInfo) : data.subTitle;
        selectImg.SetActive(data.pID == VideoSourceAdapter.currentVideo.contId);

        RequestCenter.GetTexture(data.h5pic?.lowResolutionH, (texture) =>
        {
            if (this.data == data) poster.texture = texture;
        }, (error) =>
        {
            LorroLin.MGPLogger.LogError("CardBoardExplanationItem GetTexture error:" + error);
            if (this.data == data) poster.texture = defaultTexture;
        }, true);

        // A reused cell reports only to the latest data.
        playButton.onClick.RemoveAllListeners();
        playButton.onClick.AddListener(OnClick);
    }

    public void ResetCellView()
    {
        poster.texture = defaultTexture;
        selectImg.SetActive(false);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Slot times come before the programme's own times when set, as in the aspect list. A
    /// programme that has not started only shows when it starts.
    /// </summary>
    private void OnClick()
    {
        if (data == null || data.pID == VideoSourceAdapter.currentVideo.contId)
        {
            return;
        }

        long startTime = data.soltStartTime > 0 ? data.soltStartTime : data.startTime;
        long endTime = data.soltEndTime > 0 ? data.soltEndTime : data.endTime;
        startTime = startTime > 0 ? startTime : VideoSourceAdapter.currentVideo.startTime;
        endTime = endTime > 0 ? endTime : VideoSourceAdapter.currentVideo.endTime;

        if (startTime > CommonUtils.GetTimeStampMiliseconds())
        {
            DateTime time = CommonUtils.ParseMilisecondsTimeStampToDateTime(startTime);
            VideoWindowManager.Instance.CardBoardUIManager.PopToast.ShowToast(string.Format("{0}月{1}日 {2} 开始直播", time.Month, time.Day, time.ToString("HH:mm")));
            return;
        }

        VideoSourceAdapter.currentVideo.startTime = startTime;
        VideoSourceAdapter.currentVideo.endTime = endTime;
        VideoSourceAdapter.currentVideo.SetName(data.name);

        MediaPlayerManager.Instance.ClearMediaMeshTexture();
        VideoWindowManager.Instance.CurrentUIManager.ClearVideoTime();
        VideoWindowManager.Instance.GetVideoContentData(data.pID, VideoWindowManager.Instance.GetVideoPlayUrl);
    }

    private static string GetNarratorNames(List<LivingNarratorInfo> narratorInfo)
    {
        if (narratorInfo == null)
        {
            return string.Empty;
        }
        List<string> names = new List<string>();
        foreach (LivingNarratorInfo narrator in narratorInfo)
        {
            names.Add(narrator.portraitName);
        }
        return string.Join(" ", names);
    }
}
