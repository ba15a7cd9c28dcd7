using System.Collections.Generic;
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 热门直播页: 节目预约、LIVE现场、电视台频道。
/// Pages opened from here set a flag first: DontHide keeps this page visible behind a page shown
/// in front of it, DontShow skips the next show (the page never went away), DontRefresh keeps the
/// lists as they were when the page comes back.
/// </summary>
public class LiveBroadcastWindow : WindowBase
{
    public AnnouncementSubWindow announcementSubWindow;
    public LormeroTVSubWindow lormeroTVSubWindow;
    public List<HotRecommedSubItem> hotRecommedItems = new List<HotRecommedSubItem>();

    public bool DontHide { get; set; }
    public bool DontShow { get; set; }
    public bool DontRefresh { get; set; }

    private LivingBusiness livingBusiness;
    private bool isInited;

    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        if (DontShow)
        {
            DontShow = false;
            return;
        }

        if (!isInited)
        {
            isInited = true;
            livingBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
            announcementSubWindow?.Initialized();
            lormeroTVSubWindow?.Initialized();
            foreach (HotRecommedSubItem item in hotRecommedItems)
            {
                item.Initialized();
            }
            RefreshHotRecommend();
            return;
        }

        if (DontRefresh)
        {
            DontRefresh = false;
            return;
        }

        announcementSubWindow?.Refresh();
        lormeroTVSubWindow?.Refresh();
        RefreshHotRecommend();
    }

    protected override void OnWindowHide()
    {
        if (DontHide)
        {
            DontHide = false;
            return;
        }

        gameObject.SetActive(false);
    }

    public override void OnWindowDestory()
    {
        announcementSubWindow?.ReleaseWindow();
        lormeroTVSubWindow?.ReleaseWindow();
        base.OnWindowDestory();
    }

    /// <summary>
    /// Fills the LIVE现场 cards in order; cards without an entry show the default poster.
    /// </summary>
    private void RefreshHotRecommend()
    {
        if (livingBusiness == null || hotRecommedItems.Count == 0)
        {
            return;
        }

        livingBusiness.GetLivingShowData(list =>
        {
            if (this == null)
            {
                return;
            }

            for (int i = 0; i < hotRecommedItems.Count; i++)
            {
                if (list != null && i < list.Count && list[i] != null)
                {
                    hotRecommedItems[i].SetData(list[i]);
                }
                else
                {
                    hotRecommedItems[i].SetData((LivingNoticePostData)null, true);
                }
            }
        });
    }
}
