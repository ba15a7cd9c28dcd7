/*
 * Base for history list cells; both SetData overloads are empty, for header and item subclasses to
 * override.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using System;

public class CellView : EnhancedScrollerCellView
{
    public virtual void SetData(PlayHistory data)
    {

    }
    public virtual void SetData(PlayHistory data, PlayHistoryWindow window, Action<PlayHistory> OnItemClick)
    {

    }
}
