/*
 * One scroller row holding a single episode card. SetData zeroes the row's local z and rotation,
 * then fills the card with the episode at startIndex in the menu's current video, or hides the
 * card when that list is null or empty. ResetCellView passes recycling on to the card.
 */
using EnhancedUI.EnhancedScroller;
using System;
using UnityEngine;

public class CardBoardDramaVarietyRow : EnhancedScrollerCellView
{
    public CardBoardDramaVarietyCell DramCardCell;

    public void SetData(CardBoardDramaVarietyMenu menu, int startIndex, Action<CardBoardDramaVarietyCell> onClick)
    {
        var pos = this.transform.localPosition;
        this.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        this.transform.localRotation = Quaternion.identity;
        var videoContentDatasInData = menu.videoContent.VideoContontDatasInData;

        if (videoContentDatasInData != null && videoContentDatasInData.Count > 0)
        {
            DramCardCell.SetData(menu, videoContentDatasInData[startIndex], startIndex, onClick);
        }
        else
        {
            this.DramCardCell.gameObject.SetActive(false);
        }
    }

    public void ResetCellView()
    {
        DramCardCell?.ResetCellView();
    }
}
