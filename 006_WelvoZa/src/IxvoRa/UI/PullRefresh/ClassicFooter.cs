using UnityEngine.UI;

namespace IxvoRa.UI.PullRefresh
{
    /// <summary>
    /// 文字提示的上拉加载尾部
    /// </summary>
    public class ClassicFooter : Footer
    {
        public Text tips;

        private bool hasMore = true;

        public override void OnStart(bool automatic)
        {
            tips.text = hasMore ? "上拉加载更多" : "没有更多了";
        }

        public override void OnScroll(bool finished, int scrolled)
        {
            if (finished || !hasMore)
            {
                return;
            }
            // Past the footer height the hint changes to release-to-load.
            tips.text = scrolled < Size() ? "上拉加载更多" : "释放加载更多";
        }

        public override void OnLoadMore()
        {
            tips.text = "正在加载...";
        }

        public override int OnFinish(bool hasMore)
        {
            this.hasMore = hasMore;
            tips.text = hasMore ? "" : "没有更多了";
            return 0;
        }

        /// <summary>
        /// Called after a page loaded with more to come, and after a pull-to-refresh reloads the
        /// list, so the "no more" hint only stays until the next refresh.
        /// </summary>
        public override void OnReset()
        {
            hasMore = true;
            tips.text = "";
        }
    }
}
