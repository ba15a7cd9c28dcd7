/*
 * Tests search screens: the phone search window fed from a served search endpoint, the colouring
 * of a guessed suggestion, and the headset search window's keyboard and reconnect listeners.
 * Answer builds the endpoint's JSON with a given total count and one content item per name. Online
 * sets the reported reachability and runs frames until the network manager agrees, so a test can
 * change connectivity one step at a time.
 */
using System.Linq;
using IxvoRa.Class;
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class SearchTests
{
    /// <summary>
    /// Answer(0) gives totalCount 0 and an empty list; Answer(2, "A", "B") gives two items sharing
    /// one picture path.
    /// </summary>
    static string Answer(int count, params string[] names) => "{\"code\":\"200\",\"body\":{\"totalPage\":1,\"currentPage\":1,\"totalCount\":" + count +
        ",\"contentInfoList\":[" + string.Join(",", names.Select(n => "{\"shortMediaAsset\":{\"name\":\"" + n + "\",\"pics\":{\"lowResolutionH\":\"/pics/none.png\"}}}")) + "]}}";

    [Fact]
    public void AWordEnteredInTheSearchWindowShowsTheServersResultsOrTheNoResultPanel()
    {
        World.StartApp();
        StartScene.SearchWindowPrefab();
        StartScene.SearchHistoryChips();
        World.Serve("search/vr/search", Answer(2, "Deep Sea", "Deep Space"));
        Singleton<WindowManager>.Instance.ShowPage(PageID.SearchWindow);
        SearchWindow window = Object.FindObjectOfType<SearchWindow>();
        window.SearchInputField.text = "deep";
        // onEndEdit is invoked directly with the word, as the field does when editing ends.
        window.SearchInputField.onEndEdit.Invoke("deep");
        // A local function queried anew on each check, so the wait sees cells as the scroller
        // creates them.
        SearchResultItem[] Cells() => window.searchResultState.scroller.GetComponentsInChildren<SearchResultItem>();
        World.RunUntilAnswered(() => Cells().Length == 2);
        Assert.Equal(new[] { "Deep Sea", "Deep Space" }, Cells().Select(c => c.SearchResultInfiText.text));

        // The same path now answers with zero results, so the next word must show the no-result
        // panel and hide the results panel.
        World.Serve("search/vr/search", Answer(0));
        window.SearchInputField.onEndEdit.Invoke("nothing");
        World.RunUntilAnswered(() => window.searchNoResultState.gameObject.activeSelf);
        Assert.False(window.searchResultState.gameObject.activeSelf);
    }

    [Fact]
    public void ASuggestionShorterThanTheTypedTextIsShownWithItsMatchColoured()
    {
        GameObject go = new GameObject("Guess", typeof(RectTransform), typeof(Button));
        SearchGuessResultItem item = go.AddComponent<SearchGuessResultItem>();
        item.text = new GameObject("Text", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        item.text.transform.SetParent(go.transform, false);
        item.text.rectTransform.sizeDelta = new Vector2(2000, 60);
        // The suggestion "deep" is shorter than the typed "deep sea", so the shown text is the
        // whole suggestion inside a colour tag.
        item.SetData("deep", null, "deep sea");
        Assert.Equal("<color=#22AAF7>deep</color>", item.text.text);
        Object.DestroyImmediate(go);
    }

    /// <summary>The headset's search window, covered by another window and shown again: a tap on its input field
    /// opens the keyboard once. Shown offline, it shows its panel again on the first reconnect only, so later
    /// reconnects add no listeners.</summary>
    [Fact]
    public void HeadsetSearchWindowShownAgainOrBackOnlineListensOnce()
    {
        World.StartApp();
        // The prefab's content: its panels know the window, the history shows chips in a row of 600, the voice panel starts hidden.
        SearchWindowManagerCB prefab = Resources.Load<SearchWindowManagerCB>("Window/SearchWindowManagerCB");
        // Edits the loaded prefab so the window shown next has its history layout,
        // back-references, scrollbar and hidden voice panel.
        MultilineLayoutGroup history = prefab.SearchInputState.HistoryGroup;
        history.itemPrefab = Resources.Load<SearchHistoryItemCB>("SearchHistoryItemCB").gameObject;
        history.transforms = new[] { history.transform, history.transform };
        ((RectTransform)history.transform).sizeDelta = new Vector2(600, 100);
        prefab.SearchInputState.SearchWindowManager = prefab.SearchResultState.SearchManager = prefab;
        prefab.SearchResultState.progressBar.scrollbar = prefab.SearchResultState.progressBar.gameObject.AddComponent<Scrollbar>();
        prefab.VoicePanel.gameObject.SetActive(false);
        WindowManager windows = Singleton<WindowManager>.Instance;
        try
        {
            windows.ShowPage(PageID.CardBoardSearchWindow);
            var window = (SearchWindowManagerCB)windows.GetCurrentWindow();
            // Covering with the settings window and returning must give back the same window
            // instance.
            windows.ShowPage(PageID.SettingWindow);
            windows.ReturnToPrevious();
            Assert.Same(window, windows.GetCurrentWindow());
            int shown = 0;
            // Counts only show events, so exactly one keyboard opening must follow the press after
            // the window was shown twice.
            window.Keyboard.onKeyboardShow += show => shown += show ? 1 : 0;
            window.InputFieldBtn.Press();
            Assert.Equal(1, shown);

            LanmetoManager.SDK.SwitchMode(true); // the headset's search answers its results panel
            Online(false);
            windows.ShowPage(PageID.SettingWindow);
            windows.ReturnToPrevious();
            window.OnSearchWord("海", false);
            Online(true);
            // The listener count after the first reconnect; a further offline and online cycle
            // must leave it unchanged.
            int listeners = Singleton<SearchBusinessManager>.Instance.SearchCallbackAction.GetInvocationList().Length;
            Online(false);
            Online(true);
            Assert.Equal(listeners, Singleton<SearchBusinessManager>.Instance.SearchCallbackAction.GetInvocationList().Length);
        }
        finally
        {
            // Restores online mode and the phone mode, then destroys every stacked window for the
            // next test.
            Online(true);
            LanmetoManager.SDK.SwitchMode(false);
            while (windows.windowStack.Count > 0) windows.GetWindowFromPageID(windows.windowStack.Pop())?.OnWindowDestory();
            EngineLoop.Frame();
        }
    }

    static void Online(bool online)
    {
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        // Waits until the network manager's IsNetConnect matches the set reachability.
        World.RunUntil(() => SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance.IsNetConnect == online);
    }
}
