/*
 * One scroller row of the episode menu, holding a single DramCardCell. The scroller's data index
 * is passed straight through as the index into the detail model's episode list.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using WelvoZa;
using System;
using DG.Tweening;
using IxvoRa.Method;
using LorroLin;

/// <summary>
/// 横屏视频，播放过程中更换视频菜单 单条目行RowSet
/// </summary>
public class DramaSeriesRow : EnhancedScrollerCellView
{
    public DramCardCell DramCardCell;
    public void SetData(DramaSeriesVarietyShowMenu menu, int startIndex, Action<DramCardCell> onClick)
    {
        var array = menu.videoContent.VideoContontDatasInData;
        if (array != null && array.Count > 0)
        {

            DramCardCell.SetData(menu, array[startIndex], startIndex, onClick);
        }
        else
        {
            // With no episodes, the card is hidden instead of bound.
            DramCardCell.gameObject.SetActive(false);
        }
    }
    public void ResetCellView()
    {
        // Null-conditional, so recycling a row that has no card assigned does nothing.
        DramCardCell?.ResetCellView();
    }
}
