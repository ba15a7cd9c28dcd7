/*
 * Row view that hands a list of title entries, one per slot, to its item views in the same order.
 */
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using IxvoRa.Class;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JumpChanelWindowCell : EnhancedScrollerCellView
{
    public List<JumpChanelWindowItem> jumpChanelWindowItems = new List<JumpChanelWindowItem>();
    
    public Action<int> JumpPageNum;

    public void SetData(List<JumpChanelTitleData> data)
    {
        // data must have at least as many entries as jumpChanelWindowItems; JumpChanelWindow
        // passes two per row, and a null entry hides that item.
        for (int i = 0; i < jumpChanelWindowItems.Count; i++)
        {
            jumpChanelWindowItems[i].SetData(data[i] != null ? data[i] : null);
        }
    }
}
