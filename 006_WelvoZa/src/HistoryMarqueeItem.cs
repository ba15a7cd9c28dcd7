/*
 * Shows one watch-history entry in a marquee cell. SetData fills the thumbnail, the title, a
 * relative update date and the watched time, adds a progress slider for non-live sources, and
 * measures the title width. Start wires the delete toggle, the play button and the toggle group,
 * so SetOnItemClick must supply a callback before play is pressed. OnEnter and OnExit scroll an
 * over-wide title through the NameMove coroutine, sharing isEnter, oldPos and texLength.
 * SetHistoryVideoState hooks the delete button to a confirmation dialog whose yes branch calls
 * IsDelete, which deletes the entry through HistoryBusiness and reloads through that state.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class HistoryMarqueeItem : ItemBase<HistoryData>
{
    public RawImage videoPictureImage;
    public Text videoNameTxt;
    public Text videoUpdateTimeTxt;
    public Text currentTimeTxt;
    public Slider playTimeSlider;

    public Toggle deleteToggle;
    public Button deleteButton;
    public Button playButton;

    public HistoryVideoState HistoryVideoState;

    private Action<HistoryData> onItemClick;
    /// <summary>
    /// Keeps the NameMove loop running; OnExit clears it.
    /// </summary>
    private bool isEnter = false;
    /// <summary>
    /// The title's resting local position. SetData captures it, and it is restored when scrolling
    /// stops and used as the base when the title wraps.
    /// </summary>
    private Vector3 oldPos;
    private int texLength;

    private HistoryBusiness historyBusiness;

    private UserVideoWindow historyWindow;
    private void Start()
    {
        if (historyWindow == null) { historyWindow = FindObjectOfType<UserVideoWindow>(); }
        if (historyBusiness == null) { historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness); }

        deleteToggle.onValueChanged.AddListener((p) =>
        {
            deleteButton.gameObject.SetActive(p);
            deleteToggle.GetComponent<Image>().color = p ? Color.white : Color.clear;
            // A selected toggle sits at x 0 with a white image; an unselected one moves to x 60
            // and turns clear.
            deleteToggle.GetComponent<RectTransform>().anchoredPosition = p ? Vector2.right * 0 : Vector2.right * 60;
        });
        playButton.onClick.AddListener(() => { onItemClick(Data); });
        deleteToggle.group = GetComponentInParent<ToggleGroup>();
    }

    public override void SetData(HistoryData data)
    {
        this.Data = data;
        // A null entry hides the item instead of leaving stale content, and skips all the lookups
        // that follow.
        if (Data == null) { gameObject.SetActive(false); return; }
        else { gameObject.SetActive(true); }

        HTTPController.Instance.GetPicture(Data.lowResolutionV, (Texture2D texture) => { videoPictureImage.texture = texture; });
        videoNameTxt.text = Data.contName;
        videoUpdateTimeTxt.text = GetUpdateTimeStr(Data.updateTime);
        currentTimeTxt.text = GetCurrentTimeStr(Data.currTime);
        playTimeSlider.gameObject.SetActive(false);
        // Live sources get no slider. The value is watched seconds over the parsed totalTime, so
        // 30 of "120" gives 0.25.
        if (Data.totalTime != null && Data.sourceType != "LIVEBRIADCAST" && Data.sourceType != "LIVEMATCH") { playTimeSlider.gameObject.SetActive(true); playTimeSlider.value = Data.currTime / float.Parse(data.totalTime); }
        oldPos = videoNameTxt.GetComponent<RectTransform>().localPosition;
        // Measured after the text is set, so the width matches the title that is shown.
        texLength = CalculateLengthOfText(videoNameTxt.text, videoNameTxt);
    }

    public void SetOnItemClick(Action<HistoryData> onItemClick)
    {
        this.onItemClick = onItemClick;
    }
    private string GetUpdateTimeStr(string updateTime)
    {
        DateTime currentDay = DateTime.Now.Date;
        DateTime time = DateTime.Parse(updateTime);
        DateTime day = time.Date;
        // Compares calendar days, not elapsed hours, so an update late last night still counts as
        // one day back.
        if (currentDay == day)
        {
            return "今天";
        }
        else if ((currentDay - day).Days == 1)
        {
            return "昨天";
        }
        // Anything older than yesterday, or a date ahead of today, falls through to the full
        // timestamp.
        return time.ToString("yyyy/MM/dd HH:mm");
    }

    private string GetCurrentTimeStr(int currentTime)
    {
        if (currentTime < 60) { return "已播放" + currentTime.ToString() + "秒"; }
        // Integer division drops the leftover seconds, so 125 seconds reads as 2 minutes.
        return "已播放" + (currentTime / 60).ToString() + "分钟";
    }

    public void OnEnter()
    {
        Debug.Log(texLength);
        // A title narrower than 320 units fits, so no scrolling starts.
        if (texLength < 320) { return; }
        isEnter = true;
        // Started by name so that StopCoroutine("NameMove") in OnExit can stop it.
        StartCoroutine("NameMove");
    }

    public void OnExit()
    {
        if (texLength < 320) { return; }
        isEnter = false;
        StopCoroutine("NameMove");
        videoNameTxt.GetComponent<RectTransform>().localPosition = oldPos;
    }
    IEnumerator NameMove()
    {
        while (isEnter)
        {
            videoNameTxt.GetComponent<RectTransform>().Translate(-Vector3.right * Time.deltaTime);
            yield return new WaitForSeconds(0.05f);
            // Once the title has moved left past its own width, for example below oldPos.x - 400
            // for a 400-wide title, it restarts 320 to the right of its resting point.
            if (videoNameTxt.GetComponent<RectTransform>().localPosition.x < oldPos.x - texLength)
            {
                videoNameTxt.GetComponent<RectTransform>().localPosition = oldPos + new Vector3(320f, 0f, 0f);
            }
        }
    }
    private int CalculateLengthOfText(string message, Text tex)
    {
        int totalLength = 0;
        Font myFont = tex.font; 
        // Glyphs must be requested into the font texture at this size and style before
        // GetCharacterInfo returns their metrics.
        myFont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        char[] arr = message.ToCharArray();

        foreach (char c in arr)
        {
            myFont.GetCharacterInfo(c, out characterInfo, tex.fontSize);
            totalLength += characterInfo.advance;
        }
        return totalLength;
    }

    private void IsDelete()
    {
        if (this.Data == null)
        {
            return;
        }
        // The reload callback passed here is a method on the state set by SetHistoryVideoState, so
        // that call must come first.
        historyBusiness.DeleteHistoryData(Data.contId.ToString(), Data.contName, Data.mId.ToString(), "0",  HistoryVideoState.ReloadHistory);
    }

    public void SetHistoryVideoState(HistoryVideoState historyVideoState)
    {
        this.HistoryVideoState = historyVideoState;
        deleteButton.onClick.AddListener(() =>
        {
            // The yes action runs IsDelete; the no action is null, so declining runs nothing here.
            Singleton<WindowManager>.Instance.ShowDialogDouble("是否清除此条记录", IsDelete, null, "是", "否");
        });
    }

}
