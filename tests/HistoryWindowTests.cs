using System;
using System.Collections.Generic;
using System.Linq;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class HistoryWindowTests
{
    /// <summary>
    /// A static constructor runs once, before the class is first used, so both tests share one
    /// started app and one set of history prefabs.
    /// </summary>
    static HistoryWindowTests() { World.StartApp(); StartScene.HistoryPrefabs(); }
    const string Played = "private/uic_new/user-play-history";
    /// <summary>
    /// Gives noon on the day daysAgo back, so At(3) is today minus three days at 12:00:00, written
    /// as "yyyy-MM-dd HH:mm:ss".
    /// </summary>
    static string At(int daysAgo) => DateTime.Today.AddDays(-daysAgo).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss");
    static string Entry(string id, string name, int daysAgo) => "{'contId':'" + id + "','contName':'" + name + "','createTime':'" + At(daysAgo) + "'}";
    /// <summary>
    /// Wraps the entries in a success answer with resultCode 0000. Every single quote becomes a
    /// double quote, so an entry name must not contain one.
    /// </summary>
    static void Serve(params string[] entries) => World.Serve(Played, ("{'body':{'resultCode':'0000','PHList':[" + string.Join(",", entries) + "]}}").Replace('\'', '"'));
    /// <summary>
    /// Inactive children are skipped. Each row's text is the first Text found under that child.
    /// </summary>
    static string[] Rows(Transform list) => Enumerable.Range(0, list.childCount).Select(list.GetChild)
        .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponentInChildren<Text>().text).ToArray();

    [Fact]
    public void PlayHistoryGroupsTheServersEntriesByDateAndDeletesTheSelected()
    {
        // A non-success resultCode, so the window's first load ends on the no-data tip.
        World.Serve(Played, "{\"body\":{\"resultCode\":\"failed\"}}");
        PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"uh-1\",\"userToken\":\"t\"}");
        var logs = new List<string>();
        Application.LogCallback log = (message, stack, type) => { lock (logs) logs.Add(message); };
        Application.logMessageReceived += log;
        try
        {
            Singleton<WindowManager>.Instance.ShowPage(PageID.PlayHistoryWindow);
            var window = (PlayHistoryWindow)Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.PlayHistoryWindow);
            World.RunUntilAnswered(() => window.noTips.activeSelf); // a failed answer shows the no-data tip

            // Entries 0, 3 and 30 days old fall into three groups: today, within seven days and
            // earlier.
            Serve(Entry("c1", "A", 0), Entry("c2", "B", 3), Entry("c3", "C", 30));
            window.OnRefresh(window.pullRefreshView, window.scroller);
            Transform list = window.scroller.Container;
            // Six rows are expected, one header and one entry for each group.
            World.RunUntilAnswered(() => Rows(list).Length == 6);
            Assert.Equal(new[] { "今天", "A", "7天内", "B", "更早", "C" }, Rows(list));

            window.editorBtn.Press();
            // Items 1 and 5 are rows A and C, the entries c1 and c3.
            list.Find("[PlayHistoryMarqueeItem]1/itemButton").GetComponent<Button>().Press();
            list.Find("[PlayHistoryMarqueeItem]5/itemButton").GetComponent<Button>().Press();
            window.deleteAllBtn.Press();
            EngineLoop.Frame();
            // What the refresh after the delete should find: only B is left.
            Serve(Entry("c2", "B", 3));
            window.DoubleBtnDialog.confirmBtn.Press();
            World.RunUntilAnswered(() => Rows(list).SequenceEqual(new[] { "7天内", "B" }));
            // One logged request for each deleted entry. The trailing & keeps, for example,
            // contId=c10 from matching c1.
            lock (logs) Assert.Equal(2, logs.Count(m => m.Contains("contId=c1&") || m.Contains("contId=c3&")));
        }
        finally
        {
            // Unhooked and cleared even when an assert fails, so later tests in the process don't
            // collect these logs or see this sign-in.
            Application.logMessageReceived -= log;
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
        }
    }

    [Fact]
    public void FavouritesListTheServersEntries()
    {
        World.Serve("private/uic_new/user-favorites", "{'body':{'data':{'collections':[{'favoriteid':'f1','contName':'Sea'},{'favoriteid':'f2','contName':'Hill'}]}}}".Replace('\'', '"'));
        Singleton<WindowManager>.Instance.ShowPage(PageID.CollectHistoryWindow);
        var window = (CollectHistoryWindow)Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.CollectHistoryWindow);
        World.RunUntilAnswered(() => Rows(window.scroller.Container).SequenceEqual(new[] { "Sea", "Hill" }));
    }
}
