/*
 * Horizontal scroller cell for one recommended video. SetData shows the title and poster, and a
 * click stops current playback, resets the enclosing WatchEndMenuHorizontal title and loads that
 * item's video by pID. RelessSource unbinds the click and drops the poster.
 */
using LorroLin;

namespace EnhancedUI.EnhancedScroller
{
    using WelvoZa;
    using UnityEngine;
    using UnityEngine.UI;

    public class RecommenderItemHorizontal : EnhancedScrollerCellView
    {
        public Text nameTex;

        public RawImage poster;

        public Texture2D siteMap;
        private Button thisBtn;

        PortalContentVOModel Data;

        private void Awake()
        {
            thisBtn = GetComponent<Button>();
        }

        public void SetData(PortalContentVOModel data)
        {
            this.Data = data;
            try
            {
                UnityTextHelper.SetTextWithEllipsis(nameTex, data.name);
            }
            catch (System.Exception e)
            {
                MGPLogger.LogError("RecommenderH SetTextWithEllipsis error:" + data?.pID + "\n" + e.Message);
            }

            // The siteMap placeholder is shown until the low-resolution poster download calls
            // back.
            poster.texture = siteMap;
            RequestCenter.GetTexture(data.h5pics.lowResolutionH, (tex) => { poster.texture = tex; }, null, true);
            // Removing all listeners before adding keeps a single click handler when the cell is
            // reused.
            thisBtn.onClick.RemoveAllListeners();
            thisBtn.onClick.AddListener(OnItemClick);
        }

        private void OnItemClick()
        {
            MediaPlayerManager.Instance.Stop();
            MediaPlayerManager.Instance.ClearMediaMeshTexture();
            VideoWindowManager.Instance.CurrentUIManager.ClearVideoTime();

            //重置掉标题
            gameObject.GetComponentInParent<WatchEndMenuHorizontal>()?.ResetTitle();
            VideoWindowManager.Instance.inPlayendShowWatch = false;
            VideoWindowManager.Instance.GetVideoContentData(Data.pID, VideoWindowManager.Instance.GetVideoPlayUrl);
        }

        public void RelessSource()
        {
            thisBtn.onClick.RemoveListener(OnItemClick);
            poster.texture = null;
            Resources.UnloadUnusedAssets();
        }
    }
}
