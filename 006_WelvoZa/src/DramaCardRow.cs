/*
 * One recycled scroller row of episode cards: SetData gives its cards consecutive indices from
 * startIndex and hides the cards past the total count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
public class DramaCardRow : EnhancedScrollerCellView
{
    /// <summary>
    /// 该行展示的卡片
    /// </summary>
    public List<DramaCard> DramaCards;

    public void SetData(DramaSeriesMenu menu, int startIndex, System.Action<DramaCard> onClick)
    {
        var totalCount = menu.videoContent.TotalCount;
        for (int i = 0; i < DramaCards.Count; i++)
        {
            var num = startIndex + i;
            // With 10 episodes, four cards per row and startIndex 8, indices 8 and 9 are shown and
            // the last two cards are hidden.
            if (num < totalCount)
            {
                DramaCards[i].gameObject.SetActive(true);
                DramaCards[i].SetData(menu, num, onClick);
            }
            else
                DramaCards[i].gameObject.SetActive(false);
        }
    }
}
