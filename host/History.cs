// The start example's part for the play history and favourites windows: the prefab content their code reads.
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>Both history windows: the typed cell prefabs (a play history row as tall as its poster), the
    /// date header, a Text under the delete and select-all buttons, a size for the scroller; the confirm
    /// dialog and the cancel button start hidden.</summary>
    public static void HistoryPrefabs()
    {
        PlayHistoryWindow played = Resources.Load<PlayHistoryWindow>("Window/PlayHistoryWindow");
        PlayHistoryMarqueeItem row = Resources.Load<PlayHistoryMarqueeItem>("PlayHistoryMarqueeItem");
        row.Icon.rectTransform.sizeDelta = new Vector2(280, 158);
        HistoryPrefab(played, played.deleteAllBtn, played.selectAllBtn, played.DoubleBtnDialog, played.cancleBtn, row);
        played.headerCellViewPrefab = Resources.Load<CellViewHeader>("CellViewHeader");
        CollectHistoryWindow favourites = Resources.Load<CollectHistoryWindow>("Window/CollectHistoryWindow");
        HistoryPrefab(favourites, favourites.deleteAllBtn, favourites.selectAllBtn, favourites.DoubleBtnDialog, favourites.cancleBtn, Resources.Load<CollectMarqueeItem>("CollectMarqueeItem"));
    }

    private static void HistoryPrefab<T>(HistoryWindowBase<T> window, Button delete, Button selectAll, DoubleBtnDialog dialog, Button cancel, EnhancedScrollerCellView cell) where T : class
    {
        UnityEngine.Object.DestroyImmediate(window.cellViewPrefab.gameObject, true);
        UnityEngine.Object.DestroyImmediate(window.headerCellViewPrefab.gameObject, true);
        window.cellViewPrefab = cell;
        foreach (Button button in new[] { delete, selectAll })
            Part("Text", button.transform, typeof(Text));
        ((RectTransform)window.scroller.transform).sizeDelta = new Vector2(1080, 1600);
        dialog.gameObject.SetActive(false);
        cancel.gameObject.SetActive(false);
    }
}
