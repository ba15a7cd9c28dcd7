/*
 * Binds one episode entry of a variety-show list to its UI: the name, the duration, a thumbnail,
 * and a play button that hands the cell back to the owning menu. SetData runs each time the
 * scroller reuses the cell. Each time, it undoes the previous text-size override, rebinds the
 * click listener and checks whether this entry is the one now playing. ResetCellView runs when the
 * cell is recycled and puts the default thumbnail back.
 */
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;
using System;
using IxvoRa.UI;
using LorroLin;
public class DramCardCell : BaseSelect
{
    #region 变量声明
    public RawImage programIcon;
    public Text programName;
    public Text totalTime;
    public Button playButton;

    public GameObject NullImage;
    public GameObject playingStateIcon;

    [HideInInspector]
    public int dataIndex = 0;
    public Sprite defaulIcon;

    public Color PlayingColor;
    public Color DisPlayingColor;
    public Color NormalColor;

    public Color alpha0;
    private Action<DramCardCell> OnItemPlay;
    [HideInInspector]
    public VideoContentDatasInDataModel videoContentData;
    #endregion


    /// <summary>
    /// Styles the cell as the playing entry: both texts take PlayingColor and the playing icon is
    /// shown.
    /// </summary>
    protected override void Select()
    {
        programName.color = PlayingColor;
        totalTime.color = PlayingColor;
        playingStateIcon.SetActive(true);
    }
    /// <summary>
    /// Returns the cell to the idle look; here the name and the duration take different colours,
    /// while the selected state gives both the same one.
    /// </summary>
    protected override void UnSelect()
    {
        programName.color = NormalColor;
        totalTime.color = DisPlayingColor;
        playingStateIcon.SetActive(false);
    }
    /// <summary>
    /// 数据的绑定
    /// </summary>
    public void SetData(DramaSeriesVarietyShowMenu dramaSeries, VideoContentDatasInDataModel data, int dataIndex, Action<DramCardCell> onClick)
    {

        #region 如果还原时ContentSizeFitter修改了高度和宽度
        // A recycled cell may still have its fitter switched off from a long title bound earlier,
        // so it is turned back on before the new name is measured.
        if (programName.GetComponent<ContentSizeFitter>()?.enabled == false)
        {
            programName.GetComponent<ContentSizeFitter>().enabled = true;
        }
        #endregion
        programName.color = alpha0;
        this.videoContentData = data;
        programName.text = data.Name;
        // Rebuilds the layout now so that the rect height read below reflects the new name, not
        // the previous one.
        LayoutRebuilder.ForceRebuildLayoutImmediate(programName.rectTransform);
        totalTime.text = data.Duration;
        // A name that has grown past one line (height over 40) and is longer than 26 characters is
        // frozen to a fixed 408 by 80 box and cut with an ellipsis. For example, a 30-character
        // title grown to 80 high takes this branch, while a 20-character one does not.
        if (programName.GetComponent<RectTransform>().rect.height > 40 && programName.text.Length > 26)
        {
            programName.GetComponent<ContentSizeFitter>().enabled = false;
            programName.GetComponent<RectTransform>().sizeDelta = new Vector2(408, 80);
            UnityTextHelper.SetTextWithEllipsis(programName, data.Name);
        }


        // The thumbnail loads asynchronously, and both callbacks first check that the cell still
        // holds the same PID. If the cell was rebound to another entry before the download
        // finished, the result is dropped. On failure the default sprite's texture is used and the
        // error is logged.
        RequestCenter.GetTexture(data.Pics.lowResolutionH, (texture) =>
        {
            if (videoContentData.PID == data.PID)
                programIcon.texture = texture;
        }, (error) =>
        {
            if (videoContentData.PID == data.PID)
                programIcon.texture = defaulIcon.texture;
            MGPLogger.LogError("DramCardCell GetTexture error:" + error);
        });
        // The entry whose PID matches the playing data registers itself as the menu's current
        // card, so that OnItemClick can deselect it later.
        if (dramaSeries.videoContent.VideoContontPlayingData.PID == data.PID)
        {
            dramaSeries.CurentDramaCard = this;
            ChangeSelectState(true);
        } else
        {
            ChangeSelectState(false);
        }
        // Cells are reused, so earlier listeners are cleared first; otherwise one click would fire
        // once for every earlier binding.
        playButton.onClick.RemoveAllListeners();
        playButton.onClick.AddListener(delegate
        {
            onClick?.Invoke(this);
        });
    }
    public void ResetCellView()
    {
        // Drops the reference to the loaded thumbnail, then asks Unity to unload assets that are
        // no longer referenced.
        programIcon.texture = defaulIcon.texture;
        Resources.UnloadUnusedAssets();
    }

}
