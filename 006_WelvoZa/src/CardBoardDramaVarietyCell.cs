/*
 * A list cell that shows one video item's title and thumbnail and highlights itself when that item
 * is the one now playing. SetData fills the cell: it lays out the title and loads the picture
 * asynchronously. It marks the cell selected or not by comparing PIDs with the menu's playing
 * content, and routes play-button clicks to the caller's callback. Select and UnSelect are the
 * overrides that apply or remove the highlight colour and NullImage.
 */
using WelvoZa;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 剧集的cell的脚本
/// </summary>
public class CardBoardDramaVarietyCell : BaseSelect
{
    public RawImage programIcon;
    public Text programName;
    public Button playButton;
    public GameObject NullImage;

    public Sprite DefaultSprite;
    public Color PlayingColor;
    public Color DisPlayingColor;
    public Color alpha0;

    [HideInInspector] public int dataIndex;

    [HideInInspector] public VideoContentDatasInDataModel videoContentData;

    protected override void Select()
    {
        programName.color = PlayingColor;
        NullImage.SetActive(true);
    }

    protected override void UnSelect()
    {
        programName.color = DisPlayingColor;
        NullImage.SetActive(false);
    }

    /// <summary>
    /// 赋值UI
    /// </summary>
    public void SetData(CardBoardDramaVarietyMenu dramaSeries, VideoContentDatasInDataModel data, int dataIndex, Action<CardBoardDramaVarietyCell> onClick)
    {
        // A previous SetData on this reused cell may have disabled the fitter for a long title, so
        // it is switched back on first; when the component is absent the null-conditional makes
        // the comparison false and nothing happens.
        if (programName.GetComponent<ContentSizeFitter>()?.enabled == false)
        {
            programName.GetComponent<ContentSizeFitter>().enabled = true;
        }
        programName.color = alpha0;
        videoContentData = data;

        programName.text = data.Name;
        // Forces layout now so rect.height below reflects the new text in this frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(programName.rectTransform);
        float height = programName.GetComponent<RectTransform>().rect.height;
        Vector2 pos = programName.GetComponent<RectTransform>().anchoredPosition;
        // A title taller than 42 units is placed at y -12, and a shorter one at -32.
        if (height > 42)
        {
            programName.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x, -12f);
            // Titles over 18 characters get a fixed 282 by 84 box with the fitter off, so the box
            // cannot grow, and the text is trimmed with an ellipsis to fit.
            if (programName.text.Length > 18)
            {
                programName.GetComponent<ContentSizeFitter>().enabled = false;
                programName.GetComponent<RectTransform>().sizeDelta = new Vector2(282, 84);
                UnityTextHelper.SetTextWithEllipsis(programName, data.Name);
            }
        }
        else
        {
            programName.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x, -32f);
        }

        // Both callbacks check that videoContentData is still this data, so a cell reused for
        // another item before the download finishes does not show a stale picture.
        RequestCenter.GetTexture(data.Pics.lowResolutionH, (texture) =>
        {
            if (videoContentData == data) programIcon.texture = texture;
        }, (error) =>
        {
            LorroLin.MGPLogger.LogError("CardboardDramCardCell GetTexture error:" + error);
            if (videoContentData == data) programIcon.texture = DefaultSprite.texture;

        }, true);

        //选中当前剧
        if (dramaSeries.videoContent.VideoContontPlayingData.PID == data.PID)
        {
            // The menu records this cell as its current card.
            dramaSeries.CurentDramaCard = this;
            ChangeSelectState(true);
        }
        else
        {
            ChangeSelectState(false);
        }

        // Removing old listeners keeps a reused cell from firing several callbacks per click.
        playButton.onClick.RemoveAllListeners();
        playButton.onClick.AddListener(() =>
        {
            onClick?.Invoke(this);
        });
    }

    public void ResetCellView()
    {
        programIcon.texture = DefaultSprite.texture;
        // After the default texture replaces the loaded one, Unity is asked to free assets no
        // longer referenced.
        Resources.UnloadUnusedAssets();
    }
}
