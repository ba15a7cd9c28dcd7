/*
 * A channel tile that adds a selected marker. SetData fills the same fields as the base tile and
 * shows the marker when the channel's pID equals the contId of the playing video. On pointer up,
 * the tile reports the click and then marks itself selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LivingSelectableChannelItem : LivingChannelItem
{

    public GameObject selectImg;  //被选的button

    /// <summary>
    /// Fills the fields itself rather than calling base.SetData.
    /// </summary>
    public override void SetData(TVStationChannelData data)
    {
        Data = data;

        rollText = subTitleTxt.GetComponent<RollText>();
        choosen.gameObject.SetActive(false);
        titleTxt.text = data.name;
        subTitleTxt.text = data.nowPlaying;
        timeTxt.text = data.startTime + "-" + data.endTime;

        //加载电视海报
        HTTPController.Instance.GetPicture(Data.h5pics.lowResolutionH,
            (Texture2D texture)
            =>
        {
            if (poster != null)
            {
                poster.texture = texture;
            }
        });

        //选中播放的电视button
        SetButtonUnSelect();    //初始化都是未被选中状态
        // With no current video, the right-hand side is null, so the marker stays off unless pID
        // also compares equal to null.
        if (data.pID == VideoSourceAdapter.GetCurrentVideo()?.contId)
        {
            SetButtonSelect();
        }
        SetButtonUnSelect();
        if (data.pID == VideoSourceAdapter.GetCurrentVideo()?.contId)
        {
            SetButtonSelect();
        }
    }

    public void SetButtonSelect()
    {
        selectImg.SetActive(true);

    }

    public void SetButtonUnSelect()
    {
        selectImg.SetActive(false);

    }


    #region -----实现点击视频切换播放和显示对应的右侧频道列表栏-----
    public override void OnPointerUp(PointerEventData eventData)
    {
        onItemClick?.Invoke(Data);
        // Must come after the callback, because the cell's callback unselects every tile, this one
        // included. Reversing the two lines would leave nothing selected.
        SetButtonSelect();
    }
    #endregion
}
