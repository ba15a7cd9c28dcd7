/*
 * Recommendation card in the cardboard end menu. SetData shows the name and poster of one item and
 * binds a click that hides the enclosing WatchEndMenuCardbrod and loads that item's video.
 * OnRelesase unbinds the click and frees the poster.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using WelvoZa;
using LorroLin;

public class RecommendCardboradItem : MonoBehaviour
{

    public RawImage poster;
    public Button itemClick;
    public Text showName;
    public Text showCout;
    PortalContentVOModel Data;
    public void SetData(PortalContentVOModel data)
    {
        this.Data = data;
        itemClick.onClick.AddListener(OnItemClick);
        try
        {
            UnityTextHelper.SetTextWithEllipsis(showName,data.name);
        }
        catch (Exception e)
        {
            MGPLogger.LogError("RecommenderCardbroad SetTextWithEllipsis error:"+data?.pID+"\n"+e.Message);
        }
        // The count text is cleared for every item.
        showCout.text = "";
        RequestCenter.GetTexture(data.h5pics.lowResolutionH,(tex)=>
        {
            poster.texture = tex;
        },null,true);
    }

    /// <summary>
    /// 使用小窗口播放推荐视频
    /// </summary>
    private void OnItemClick()
    {
        MediaPlayerManager.Instance.ClearMediaMeshTexture();

        // The parent menu is hidden before the new video is requested; when there is no such
        // parent, the null-conditional skips this step.
        gameObject.GetComponentInParent<WatchEndMenuCardbrod>()?.gameObject.SetActive(false);
        VideoWindowManager.Instance.GetVideoContentData(Data.pID, VideoWindowManager.Instance.GetVideoPlayUrl);

    }

    /// <summary>
    /// 释放掉图片资源
    /// </summary>
    public void OnRelesase()
    {
        itemClick.onClick.RemoveListener(OnItemClick);
        poster.texture = null;
      
        Resources.UnloadUnusedAssets();
    }
    
}
