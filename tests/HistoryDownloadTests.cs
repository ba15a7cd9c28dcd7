/*
 * Drives the app's history, favourites, local-record and download code against the stub content
 * server. Each test serves canned JSON or files under a path and calls a business object or the
 * download manager. It then runs frames with World.RunUntil or RunUntilAnswered until the
 * callback, state or file it waits for has arrived. Sign-in is faked by storing a LoginInfo in
 * PlayerPrefs under SECONDARY_TOKEN_KEY, and every test that does so deletes the key in finally.
 * The database, data directory and singletons are shared between tests, so NewId gives each test
 * its own users, videos and file names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa.NetWork;
using ZalteRia;
using Xunit;

namespace Tests;

/// <summary>The parts of the start (ApplicationInit, LormeroWindowsController) used here.</summary>
public class HistoryDownloadTests
{
    /// <summary>
    /// Server paths of the history endpoints. Download URLs are built on Cdn with the same path
    /// that is given to World.Serve, and the tests expect that served file to come back.
    /// </summary>
    const string Played = "private/uic_new/user-play-history", Favs = "private/uic_new/user-favorites";
    const string DelFavs = "private/uic_new/delete-user-favorites", Cdn = "https://cdn/";
    /// <summary>
    /// A property, so every use fetches the business object from the singleton BusinessManager of
    /// the running app.
    /// </summary>
    static HistoryBusiness History => Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
    static FileDownloadManager Downloads => Singleton<FileDownloadManager>.Instance;

    /// <summary>
    /// xUnit makes a new instance for each test, so World.StartApp runs before every test.
    /// </summary>
    public HistoryDownloadTests() { World.StartApp(); }

    static string NewId(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
    /// <summary>
    /// Lets JSON be written with single quotes inside C# strings: every ' becomes ", so a body
    /// served this way can never hold an apostrophe.
    /// </summary>
    static void Serve(string path, string json) => World.Serve(path, json.Replace('\'', '"'));
    /// <summary>
    /// One favourite with only favoriteid set, the list shape that DeletCollectHistory is given.
    /// </summary>
    static List<CollectHistory> Fav(string id) => new List<CollectHistory> { new CollectHistory { favoriteid = id } };

    [Fact]
    public void PlayHistoryAndFavouritesFromTheServerReachTheCallbacks()
    {
        // Hill has no mId or currTime, so a partial entry must still come through, in the order
        // the server listed it.
        Serve(Played, "{'body':{'resultCode':'0000','count':2,'PHList':[{'mId':11,'contName':'Sea','currTime':60},{'contName':'Hill'}]}}");
        Serve(Favs, "{'body':{'data':{'count':1,'collections':[{'favoriteid':'f9'}]}}}");
        List<PlayHistory> played = null;
        List<CollectHistory> favourites = null;
        History.GetPlayHistoryData(0, 20, list => played = list, null);
        History.GetCollectHistoryData(0, 20, list => favourites = list, null);
        // Both answers arrive asynchronously, so frames run until both callbacks have filled their
        // lists.
        World.RunUntil(() => played != null && favourites != null);

        Assert.Equal(new[] { "Sea", "Hill" }, played.ConvertAll(h => h.contName));
        Assert.Equal((11L, 60), (played[0].mId, played[0].currTime));
        Assert.Equal("f9", Assert.Single(favourites).favoriteid);
    }

    [Fact]
    public void SignedInAddAndDeleteKeepTheLocalHistoryRow()
    {
        string user = NewId("u"), mId = NewId("m");
        var token = new LoginInfo { userId = user, userToken = "t", sign = "s", mobile = "1", areaId = "a", clientCityId = "c" };
        PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", JsonUtility.ToJson(token)); // as the sign-in side stores it
        try
        {
            Serve(Played, "{'body':{'resultCode':'0000'}}");
            Serve("private/uic_new/add-user-play-history", "{'body':{'resultCode':'0000'}}");
            Serve(DelFavs, "{'body':{'resultCode':'SUCCESS'}}");
            // Two updates of one mId must leave a single row that holds the later time, 90. The
            // title holds an apostrophe, so a quote inside a value must pass through the local
            // database.
            History.UpdateHistory("c1", "It's", mId, "60", "600");
            History.UpdateHistory("c1", "It's", mId, "90", "600");
            Assert.Equal("90", History.SeletDataSql(user, "mId", mId));

            bool deleted = false, favouriteDeleted = false;
            History.DeleteHistoryData("c1", "It's", mId, "0", () => deleted = true);
            History.DeletCollectHistory(Fav("f9"), ok => favouriteDeleted = ok);
            // Checked before any frame runs: the local row is gone at once, without waiting for
            // the server's answer.
            Assert.Null(History.SeletDataSql(user, "mId", mId));
            // HTTPController sends on a thread: give it real time between frames.
            World.RunUntilAnswered(() => deleted && favouriteDeleted);
        }
        finally
        {
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
            _ = SingletonSuperMono<AccountManager>.Instance.secondTokenData; // hands the sign-out to the SDK
        }
    }

    [Fact]
    public void FailedAnswersAndSignedOutDeletesFail()
    {
        // Each answer fails in a different way: a resultCode other than 0000, a favourites body
        // with no data, and a delete answered "failed".
        Serve(Played, "{'body':{'resultCode':'failed'}}");
        Serve(Favs, "{'body':{'count':0}}"); // no data
        Serve(DelFavs, "{'body':{'resultCode':'failed'}}");
        bool historyFailed = false, favouritesFailed = false;
        bool? deleteFavourite = null, deletePlayed = null;
        History.GetPlayHistoryData(0, 20, _ => { }, () => historyFailed = true);
        History.GetCollectHistoryData(0, 20, _ => { }, () => favouritesFailed = true);
        History.DeletCollectHistory(Fav("f9"), ok => deleteFavourite = ok);
        History.DeletePlayHistory(new List<PlayHistory> { new PlayHistory() }, ok => deletePlayed = ok);
        // The wait leaves out deletePlayed, because the test expects the call itself to have set
        // it.
        World.RunUntil(() => historyFailed && favouritesFailed && deleteFavourite != null);
        Assert.False(deleteFavourite);
        Assert.False(deletePlayed); // signed out: refused before any request
    }

    [Fact]
    public void WindowGroupsEntriesIntoTodaySevenDaysAndOlder()
    {
        // The window is instantiated from its Resources prefab only to use its date checks; it is
        // destroyed at the end.
        var window = UnityEngine.Object.Instantiate(Resources.Load<PlayHistoryWindow>("Window/PlayHistoryWindow"));
        string Bucket(DateTime at)
        {
            int stamp = CommonUtils.GetTimeStamp(Convert.ToDateTime(at.ToString("yyyy-MM-dd HH:mm:ss"))); // as CloneItem reads createTime
            return (window.IsTodayDateHistory(stamp) ? "today" : "") + (window.IsSevenDateHistory(stamp) ? "seven" : "") +
                   (window.IsMoreDateHistory(stamp) ? "older" : "");
        }
        DateTime today = DateTime.Today;
        // Trace: noon today is today, one second before midnight and six days back are both within
        // seven days, and eight days back is older. The bucket names are joined, so each stamp
        // must fall in exactly one bucket.
        Assert.Equal(new[] { "today", "seven", "seven", "older" },
            new[] { Bucket(today.AddHours(12)), Bucket(today.AddSeconds(-1)), Bucket(today.AddDays(-6)), Bucket(today.AddDays(-8)) });
        UnityEngine.Object.Destroy(window.gameObject);
    }

    [Fact]
    public void DownloadFetchesTheCoverAndTheVideoFromTheServer()
    {
        string name = NewId("film");
        World.Serve("covers/" + name + ".jpg", "COVER");
        World.Serve("videos/" + name + ".mp4", "MOVIE");
        var states = new List<FileDownloadState>();
        Downloads.TaskStateChangedEvent += t => { if (t.name == name) states.Add(t.state); };
        // The task is looked up by name right after the call, so DownloadVideoFile must list it at
        // once, before anything is fetched.
        Downloads.DownloadVideoFile(name, Cdn + "videos/" + name + ".mp4", Cdn + "covers/" + name + ".jpg", PlayModeEnum.Normal, PlayTypeEnum.TwoD, "c1");
        FileDownloadTask task = Downloads.GetVideoDownloadFile().Find(t => t.name == name);
        // Waits for the cover path to be set and for both state changes, loading and then loaded.
        World.RunUntilAnswered(() => task.picPath != "" && states.Count == 2);

        // The cover is saved in the data directory under the film's name with the extension of its
        // URL.
        Assert.Equal("COVER", File.ReadAllText(Path.Combine(World.DataDir, name + ".jpg")));
        Assert.Equal(new[] { FileDownloadState.loading, FileDownloadState.loaded }, states);
        Assert.Equal(("MOVIE", 100), (File.ReadAllText(task.videoPath), task.progress));
        // A finished download is recorded by file name in PlayerPrefs under DOWNLOAD.
        Assert.Contains(name + ".mp4", PlayerPrefs.GetString("DOWNLOAD"));
        Assert.Equal(CheckVideoExist.Exist, Downloads.OnDownVideoCheck(name));
    }

    [Fact]
    public void DeletingAFinishedDownloadLowersTheDownloadingCountOnce()
    {
        string name = NewId("film");
        World.Serve("covers/" + name + ".jpg", "COVER");
        World.Serve("videos/" + name + ".mp4", "MOVIE");
        int downloading = 0;
        var states = new List<FileDownloadState>();
        Action<int> onCount = n => downloading += n;
        Action<FileDownloadTask> onState = t => { if (t.name == name) states.Add(t.state); };
        // Downloads outlives the test, so both handlers are removed in finally; otherwise events
        // from later tests would still reach these lambdas.
        Downloads.GetDowningNum += onCount;
        Downloads.TaskStateChangedEvent += onState;
        try
        {
            Downloads.DownloadVideoFile(name, Cdn + "videos/" + name + ".mp4", Cdn + "covers/" + name + ".jpg", PlayModeEnum.Normal, PlayTypeEnum.TwoD, "c3");
            FileDownloadTask task = Downloads.GetVideoDownloadFile().Find(t => t.name == name);
            World.RunUntilAnswered(() => task.picPath != "" && states.Contains(FileDownloadState.loaded));
            Downloads.DeleteDownload(task);
            // The delete is awaited through its deleted state change.
            World.RunUntil(() => states.Contains(FileDownloadState.deleted));
        }
        finally
        {
            Downloads.GetDowningNum -= onCount;
            Downloads.TaskStateChangedEvent -= onState;
        }
        Assert.Equal(0, downloading); // +1 at the start, -1 when it finished, nothing more at the delete
    }

    [Fact]
    public void DownloadOfAMissingFileFailsTheTask()
    {
        string name = NewId("film");
        World.Serve("covers/" + name + ".png", "COVER");
        // The video URL points to a path that is never served, so the video fetch fails while the
        // cover still arrives.
        Downloads.DownloadVideoFile(name, Cdn + "v.mp4", Cdn + "covers/" + name + ".png", PlayModeEnum.Normal, PlayTypeEnum.TwoD, "c2");
        FileDownloadTask task = Downloads.GetVideoDownloadFile().Find(t => t.name == name);
        World.RunUntilAnswered(() => task.picPath != "" && task.state == FileDownloadState.error);

        Assert.Equal("网络异常", task.failReason); // no speed measured
        // A failed task does not count as an existing video.
        Assert.Null(Downloads.OnVideoExist(name));
    }

    [Fact]
    public void LocalMovieRecordIsSavedUpdatedAndReadBack()
    {
        var local = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        // The folder name holds an apostrophe and a space, so the path must survive the database
        // query as a key.
        string path = Path.Combine(World.DataDir, NewId("it's "), "movie.mp4");
        local.UploadLocalVideoToDatabase(path, 120, PlayModeEnum.Normal, PlayTypeEnum.TwoD);
        // A second save of the same path updates the record, so time, mode and type all take the
        // later values.
        local.UploadLocalVideoToDatabase(path, 240, PlayModeEnum.Panorama, PlayTypeEnum.ThreeD);
        // The starting values differ from the stored ones, so each ref must be overwritten by the
        // read.
        int time = -5;
        var (mode, type) = (PlayModeEnum.Normal, PlayTypeEnum.TwoD);
        local.SelectLocalVideoFromDatabase(path, ref time, ref mode, ref type);
        Assert.Equal((240, PlayModeEnum.Panorama, PlayTypeEnum.ThreeD), (time, mode, type));
    }

    /// <summary>
    /// Fakes the sign-in by storing the LoginInfo JSON where the sign-in side keeps it; calling it
    /// again switches the user.
    /// </summary>
    static void SignIn(string user) => PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", JsonUtility.ToJson(
        new LoginInfo { userId = user, userToken = "t", sign = "s", mobile = "1", areaId = "a", clientCityId = "c" }));

    [Fact]
    public void TwoUsersOnOneDeviceKeepTheirOwnProgressAndPlayMode()
    {
        string a = NewId("u"), b = NewId("u"), mId = NewId("m"), contId = NewId("c");
        Serve("private/uic_new/add-user-play-history", "{'body':{'resultCode':'0000'}}");
        try
        {
            SignIn(a);
            History.UpdateHistory(contId, "Sea", mId, "60", "600");
            History.UpdatePlayMode(contId, "Sea", mId, "Panorama", "ThreeD");
            SignIn(b);
            History.UpdateHistory("c0", "Hill", NewId("m"), "10", "600"); // b already has a row of another video
            History.UpdatePlayMode("c0", "Hill", "m0", "Normal", "TwoD");
            History.UpdateHistory(contId, "Sea", mId, "90", "600");
            History.UpdatePlayMode(contId, "Sea", mId, "Normal", "TwoD");
            // User a still reads 60, although b later writes 90 for the same mId, so progress rows
            // are kept per user.
            Assert.Equal(("60", "90"), (History.SeletDataSql(a, "mId", mId), History.SeletDataSql(b, "mId", mId)));
            Assert.Equal(("Panorama", "Normal"), (History.SeletSqlData(a, "contId", contId, "playMode", null, "playMode"),
                History.SeletSqlData(b, "contId", contId, "playMode", null, "playMode")));
        }
        finally
        {
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
            _ = SingletonSuperMono<AccountManager>.Instance.secondTokenData;
        }
    }

    [Fact]
    public void TwoAccountsOnOneDeviceKeepTheirOwnPlayerProgressAndPlayMode()
    {
        // The same scenario as the test above, run against HistoryManager, whose UpdateHistory
        // takes one more id (mId is passed twice here).
        var history = SingletonSuperMono<HistoryManager>.Instance;
        string a = NewId("u"), b = NewId("u"), mId = NewId("m"), contId = NewId("c");
        Serve("private/uic_new/add-user-play-history", "{'body':{'resultCode':'0000'}}");
        // The current video is saved with the Movie source before any update is made.
        VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Movie).Save();
        try
        {
            SignIn(a);
            history.UpdateHistory(contId, "Sea", mId, mId, "60", "600");
            history.UpdatePlayMode(contId, "Sea", mId, "Panorama", "ThreeD");
            SignIn(b);
            history.UpdateHistory("c0", "Hill", "m0", "m0", "10", "600"); // b already has a row of another video
            history.UpdatePlayMode("c0", "Hill", "m0", "Normal", "TwoD");
            history.UpdateHistory(contId, "Sea", mId, mId, "90", "600");
            history.UpdatePlayMode(contId, "Sea", mId, "Normal", "TwoD");
            Assert.Equal(("60", "90"), (history.SeletDataSql(a, "mId", mId), history.SeletDataSql(b, "mId", mId)));
            Assert.Equal(("Panorama", "Normal"), (history.SeletSqlData(a, "contId", contId, "playMode", null, "playMode"),
                history.SeletSqlData(b, "contId", contId, "playMode", null, "playMode")));
        }
        finally
        {
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
            _ = SingletonSuperMono<AccountManager>.Instance.secondTokenData;
        }
    }

    [Fact]
    public void ClearingOneUsersPlayHistoryKeepsTheOtherUsersRows()
    {
        string a = NewId("u"), b = NewId("u"), mId = NewId("m");
        Serve("private/uic_new/add-user-play-history", "{'body':{'resultCode':'0000'}}");
        Serve(Played, "{'body':{'resultCode':'0000'}}");
        try
        {
            SignIn(a);
            History.UpdateHistory("c1", "Sea", mId, "60", "600");
            SignIn(b);
            History.UpdateHistory("c1", "Sea", mId, "90", "600");
            History.DeleteAllHistory("c1", "Sea", mId, null); // the launcher's history cell
            // DeleteAllHistory clears only the signed-in user's row for the video.
            Assert.Equal(("60", null), (History.SeletDataSql(a, "mId", mId), History.SeletDataSql(b, "mId", mId)));

            // b's row is written again, so the full clear below has a row to remove.
            History.UpdateHistory("c1", "Sea", mId, "90", "600");
            bool? cleared = null;
            History.DeleteAllPlayHistory(ok => cleared = ok); // the phone's play history window
            World.RunUntilAnswered(() => cleared != null);
            Assert.Equal((true, "60", null), (cleared.Value, History.SeletDataSql(a, "mId", mId), History.SeletDataSql(b, "mId", mId)));
        }
        finally
        {
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
            _ = SingletonSuperMono<AccountManager>.Instance.secondTokenData;
        }
    }

    [Fact]
    public void DownOnlineSourcePlaysTheDownloadedFileInTheTheatre()
    {
        string name = NewId("film");
        World.Serve("covers/" + name + ".jpg", "COVER");
        World.Serve("videos/" + name + ".mp4", "MOVIE");
        Downloads.DownloadVideoFile(name, Cdn + "videos/" + name + ".mp4", Cdn + "covers/" + name + ".jpg", PlayModeEnum.Normal, PlayTypeEnum.TwoD, "c4");
        FileDownloadTask task = Downloads.GetVideoDownloadFile().Find(t => t.name == name);
        World.RunUntilAnswered(() => task.picPath != "" && task.state == FileDownloadState.loaded);

        // The current video is the downloaded film, under the DownOnline source and with SeekTime
        // -1; InTheatre then plays it.
        VideoSourceAdapter.Create().SetName(name).SetSourceEnum(PlaySourceEnum.DownOnline).SetSeekTime(-1).Save();
        InTheatre(() =>
        {
            // Passes when the player opens the local videoPath of the finished task; 300 is the
            // bound given to RunUntil.
            World.RunUntil(() => SingletonMono<JalreLiaPlayer>.Instance.mCurrentPlayUrl == task.videoPath, 300);
            Assert.Equal(PlaySourceEnum.DownOnlineMovie, VideoSourceAdapter.currentVideo.sourceEnum); // handed on to the downloaded film's source
        });
    }

    /// <summary>Shows THEATRE (what it finds, as the start gives it) for the current video, runs PLAY and leaves it.</summary>
    internal static void InTheatre(Action play)
    {
        // The theatre start runs only when no GlobalSceneManager exists yet; otherwise the scene
        // made by an earlier test is reused.
        if (SingletonMono<GlobalSceneManager>.Instance == null) StartScene.TheatreStart();
        // A phone player made by an earlier test brings a player without the screen materials the start's has.
        JalreLiaPlayer player = SingletonMono<JalreLiaPlayer>.Instance, prefab = Resources.Load<JalreLiaPlayer>("JalreLiaPlayer");
        // A null leftMaterial marks such a player, and all three materials are copied from the
        // prefab.
        if (player.leftMaterial == null) (player.centerMaterial, player.leftMaterial, player.rightMaterial) = (prefab.centerMaterial, prefab.leftMaterial, prefab.rightMaterial);
        var windows = Singleton<WindowManager>.Instance;
        windows.ShowPage(PageID.THEATRE);
        try { play(); }
        finally
        {
            // The teardown undoes ShowPage by hand: it hides and destroys the window, pops it off
            // the stack and runs one frame, so the next test starts without the theatre.
            WindowBase window = windows.GetCurrentWindow();
            window.HideWindow(); // leaves the theatre scene
            window.OnWindowDestory();
            windows.windowStack.Pop();
            EngineLoop.Frame();
        }
    }
}
