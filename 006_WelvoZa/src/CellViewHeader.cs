/*
 * Fills a group title row of the play history list from the entry's category. The three-argument
 * overload ignores the window and click callback.
 */
using System;
using UnityEngine.UI;

/// <summary>
/// 播放历史列表的分组标题（今天 / 7天内 / 更早），显示 HeaderData 的 category
/// </summary>
public class CellViewHeader : CellView
{
    public Text categoryText;

    public override void SetData(PlayHistory data)
    {
        if (categoryText != null)
        {
            // Null data clears the title instead of failing.
            categoryText.text = data != null ? data.category : string.Empty;
        }
    }

    public override void SetData(PlayHistory data, PlayHistoryWindow window, Action<PlayHistory> OnItemClick)
    {
        SetData(data);
    }
}
