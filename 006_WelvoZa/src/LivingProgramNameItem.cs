/*
 * Shows one row of a TV station's program list: start time, program name and one of three badges
 * for coming soon, now playing or playback. The state is chosen once in SetData by comparing the
 * current millisecond timestamp with the program's start and end. Pointer enter and exit drive the
 * name's scrolling directly, and release reports the program.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class LivingProgramNameItem : ItemBase<TVStationProgramData>, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Text startTimeTxt;
    public Text videoNameTxt;
    public RollText RollText;
    public GameObject playBackImg;
    public GameObject nowPlayingImg;
    public GameObject commingSoonImg;
    Action<TVStationProgramData> onItemClick;

    /// <summary>
    /// Kept so each Show*State method can wrap the same text in its own color tag.
    /// </summary>
    private string startTimeStr = string.Empty;
    private string videoNameStr = string.Empty;
    public override void SetData(TVStationProgramData data)
    {
        Data = data;
        startTimeStr = Data.startHours;
        videoNameStr = Data.contName;
        long currentTimeStamp = CommonUtils.GetTimeStampMiliseconds();
        // Both bounds count as now playing: with start 1000, end 2000 and now 2000, neither
        // earlier branch is taken.
        if (Data.startTime > currentTimeStamp)
        {
            ShowCommingSoonState();
        }
        else if (currentTimeStamp > Data.endTime)
        {
            ShowPlayBackState();
        }
        else
        {
            ShowNowPlayingState();
        }
    }

    public void SetOnItemClick(Action<TVStationProgramData> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    private void ShowPlayBackState()
    {
        playBackImg.gameObject.SetActive(true);
        nowPlayingImg.gameObject.SetActive(false);
        commingSoonImg.gameObject.SetActive(false);
        startTimeTxt.text = $"<color=#bdbdbd>{startTimeStr}</color>";
        videoNameTxt.text = $"<color=#ffffff>{videoNameStr}</color>";
    }

    private void ShowNowPlayingState()
    {
        playBackImg.gameObject.SetActive(false);
        nowPlayingImg.gameObject.SetActive(true);
        commingSoonImg.gameObject.SetActive(false);
        startTimeTxt.text = $"<color=#bdbdbd>{startTimeStr}</color>";
        videoNameTxt.text = $"<color=#ffffff>{videoNameStr}</color>";
    }

    private void ShowCommingSoonState()
    {
        playBackImg.gameObject.SetActive(false);
        nowPlayingImg.gameObject.SetActive(false);
        commingSoonImg.gameObject.SetActive(true);
        // Coming soon uses one tint for both texts; the other two states share a separate pair of
        // colors.
        startTimeTxt.text = $"<color=#a2b9d2>{startTimeStr}</color>";
        videoNameTxt.text = $"<color=#a2b9d2>{videoNameStr}</color>";
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Only reports the click; this row keeps no selection mark.
        onItemClick?.Invoke(Data);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        RollText.Begin();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        RollText.Reset();
    }
}
