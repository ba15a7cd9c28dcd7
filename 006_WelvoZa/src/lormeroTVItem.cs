/*
 * A TV channel entry that shows a channel's logo, name, current programme and time range. On click
 * it saves the channel's pID as a TV play source and opens the theatre page. SetData must run
 * before any click, because OnShowTv reads tvStationChannelData.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class lormeroTVItem : LiveBroadcastItemBase
{
    public RawImage picture;        //logo
    public Text channleName;        //频道名称
    public Text playTime;
    public Button BtnShowTv;
    public TVStationChannelData tvStationChannelData;

    void Start()
    {
        // The click listener is wired in Start, not in a base-class initializer.
        BtnShowTv.onClick.AddListener(OnShowTv);
    }

    void Update()
    {

    }

    public void SetData(TVStationChannelData data)
    {
        tvStationChannelData = data;
        // The logo is requested after the end of the frame, so it appears later than the text.
        StartCoroutine(GetHttpPicture(data.h5pics.highResolutionH));
        channleName.text = data.name;
        rollText.text.text = data.nowPlaying;
        // Start and end are shown as given, joined by a hyphen.
        playTime.text = $"{data.startTime}-{data.endTime}";
    }

    private IEnumerator GetHttpPicture(string url)
    {
        yield return new WaitForEndOfFrame();
        HTTPController.Instance.GetPicture(url, (pic) =>
        {
            if (this == null)
            {
                return;
            }
                this.picture.texture = pic;
        }, 0, 0);
    }

    private void OnShowTv()
    {
        Debug.Log("OnShowTVClick");
        VideoSourceAdapter.Create().SetContId(tvStationChannelData.pID).
            SetSourceEnum(PlaySourceEnum.TVChannelUndefine).
            Save();
        WindowManager.Instance.ShowPage(PageID.THEATRE);
    }
}
