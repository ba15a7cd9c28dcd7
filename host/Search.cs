// The start example's part for the search window: the prefab content of its phone layout and the phone's
// history chips.
using UnityEngine;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>The search window prefab's content of the phone layout that the blank placeholder lacks: the
    /// panels point at their window (no spare windows) and start hidden; the hot-word and result cells are
    /// prefabs of their own (a result cell is a button); the input field shows its text and a hint; the
    /// results list is as tall as its page; the clear-history dialog starts hidden. Both starts' search window is this prefab.</summary>
    public static void SearchWindowPrefab()
    {
        SearchWindow window = Resources.Load<SearchWindow>("Window/SearchWindow");
        HotSearchItem hot = Resources.Load<HotSearchItem>("HotSearchItem");
        SearchResultItem cell = Resources.Load<SearchResultItem>("SearchResultItem");
        cell.gameObject.AddComponent<Button>();
        Object.DestroyImmediate(cell.resultState.gameObject, true);
        Object.DestroyImmediate(window.searchInputState.hotSearchItem.gameObject, true);
        Object.DestroyImmediate(window.searchResultState.searchResultItem.gameObject, true);
        foreach (SearchWindow spare in new[] { window.searchInputState.searchWindow, window.searchResultState.searchWindow, window.HotSearchItem.SearchWindow, hot.SearchWindow })
            Object.DestroyImmediate(spare.gameObject, true);
        window.searchInputState.hotSearchItem = hot;
        window.searchResultState.searchResultItem = cell;
        window.searchInputState.searchWindow = window.searchResultState.searchWindow = window;
        InputField field = window.SearchInputField;
        foreach (string part in new[] { "Placeholder", "Text" })
            new GameObject(part, typeof(RectTransform), typeof(Text)).transform.SetParent(field.transform, false);
        field.placeholder = field.transform.Find("Placeholder").GetComponent<Text>();
        field.textComponent = field.transform.Find("Text").GetComponent<Text>();
        ((RectTransform)window.searchResultState.scroller.transform).sizeDelta = new Vector2(600, 640);
        foreach (Component hidden in new Component[] { window.searchInputState, window.searchResultState, window.searchNoResultState, window.searchInputState.DoubleBtnDialog })
            hidden.gameObject.SetActive(false);
    }

    /// <summary>The phone layout's history chips in the search window's history panel.</summary>
    public static void SearchHistoryChips()
    {
        SearchWindow window = Resources.Load<SearchWindow>("Window/SearchWindow");
        window.MultilineLayoutGroup.transform.SetParent(window.searchInputState.SearchHistoryPanel, false);
        HistoryRows(window.MultilineLayoutGroup, Resources.Load<SearchHistoryItemCB>("SearchHistoryItemCB").gameObject);
    }

    /// <summary>A search window's history: chips of ITEM in two rows.</summary>
    private static void HistoryRows(MultilineLayoutGroup history, GameObject item)
    {
        ((RectTransform)history.transform).sizeDelta = new Vector2(600, 100);
        Object.DestroyImmediate(history.itemPrefab, true);
        history.itemPrefab = item;
        history.transforms = new Transform[history.maxLine];
        for (int i = 0; i < history.maxLine; i++) history.transforms[i] = Part("Row" + i, history.transform).transform;
    }
}
