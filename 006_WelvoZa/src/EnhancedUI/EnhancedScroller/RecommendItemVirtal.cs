/*
 * Scroller cell for one recommended video. SetData shows its title and poster and binds a click
 * that stops current playback, resets the enclosing WatchEndMenuVirtal title and loads the item's
 * video. RelessSource unbinds the click and releases the poster.
 */
using LorroLin;

namespace EnhancedUI.EnhancedScroller
{
    using System;
    using WelvoZa;
    using UnityEngine;
    using UnityEngine.UI;

    public class RecommendItemVirtal : EnhancedScrollerCellView
    {
        public Text nameTex;

        public RawImage poster;

        private Button thisBtn;

        PortalContentVOModel Data;
        public Texture2D siteMap;

        private void Awake()
        {
            // The Button comes from this same GameObject and must exist before SetData or
            // RelessSource runs.
            thisBtn = GetComponent<Button>();
        }

        public void SetData(PortalContentVOModel data)
        {
            try
            {
                this.Data = data;
                UnityTextHelper.SetTextWithEllipsis(nameTex, data.name);
            }
            catch (Exception e)
            {
                // A failure in the ellipsis helper is only logged, so the poster and click are
                // still set afterwards.
                MGPLogger.LogError("RecommenderV SetTextWithEllipsis error:" + data?.pID + "\n" + e.Message);
            }

            // The placeholder texture shows until the download finishes. A late texture meant for
            // a previous item of a reused cell is ignored.
            poster.texture = siteMap;
            RequestCenter.GetTexture(data.h5pics.lowResolutionH, (tex) => { if (ReferenceEquals(this.Data, data)) poster.texture = tex; }, null, true);
            // Clearing all listeners first keeps exactly one click handler when a recycled cell
            // receives new data.
            thisBtn.onClick.RemoveAllListeners();
            thisBtn.onClick.AddListener(OnItemClick);
        }

        private void OnItemClick()
        {
            MediaPlayerManager.Instance.Stop();
            MediaPlayerManager.Instance.ClearMediaMeshTexture();
            VideoWindowManager.Instance.CurrentUIManager.ClearVideoTime();

            //重置掉标题
            gameObject.GetComponentInParent<WatchEndMenuVirtal>()?.ResetTitle();
            VideoWindowManager.Instance.inPlayendShowWatch = false;
            // The item's pID loads its content data, with GetVideoPlayUrl passed as the follow-up
            // step.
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
