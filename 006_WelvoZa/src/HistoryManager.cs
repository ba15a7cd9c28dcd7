/*
 * Records playback progress in two places. UpdateHistory sends a history entry to the server
 * through WelvoZa.MobileRequest and also upserts the position into the local SQL "history" table
 * for the current user. The other methods wrap SQLManager calls that read, upsert or delete rows
 * in the history, playMode, download and localmovie tables. Every table but localmovie is matched
 * on a key column together with userID. Lookup calls receive values raw, while update, insert and
 * delete calls receive them already passed through SqlQuote.
 */
using UnityEngine;
using IxvoRa.Class;
using LorroLin;
using Newtonsoft.Json.Linq;
using LitJson;
using ZalteRia;
using System;
using DG.Tweening;
using Newtonsoft.Json;

public class HistoryManager : IxvoRa.Class.SingletonSuperMono<HistoryManager>
{
    public void UpdateHistory(string contId, string name, string assetId, string mid, string currentTime, string totalTime, string mgbId = "", int episode = 0)
    {
        // A currentTime of exactly "0" skips both the upload and the local save; other strings
        // such as "0.0" or "" go through.
        if (currentTime == "0") {
            return;
        }
        // Starts as Ondemand, and only Live and MatchLive change it; LiveBackWatch and every other
        // source keep Ondemand.
        var mgVideoSourceType = WelvoZa.MGVideoSourceType.Ondemand;
        switch (VideoSourceAdapter.currentVideo.sourceEnum)
        {
            case PlaySourceEnum.Live:
                mgVideoSourceType = WelvoZa.MGVideoSourceType.Live_Briadcast;
                break;
            case PlaySourceEnum.MatchLive:
                mgVideoSourceType = WelvoZa.MGVideoSourceType.Live_Match;
                break;
            case PlaySourceEnum.LiveBackWatch:
                mgVideoSourceType = WelvoZa.MGVideoSourceType.Ondemand;
                break;
            default:
                mgVideoSourceType = WelvoZa.MGVideoSourceType.Ondemand;
                break;
         }

        // Live, MatchLive and TVChannelLive sources stop here, after the type mapping, so neither
        // the server nor the local table gets an entry for them.
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Live
            || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.MatchLive
            || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.TVChannelLive)
        {
            MGPLogger.LogWarning("该节目{0}不上传历史记录type:{1}", contId, VideoSourceAdapter.currentVideo?.sourceEnum);
            return;
        }
        WelvoZa.AddPlayHistoryRequest request = new WelvoZa.AddPlayHistoryRequest(contId, mgbId, mid, currentTime, mgVideoSourceType);
        request.contName = name;
        request.cMid = assetId;
        request.totalTime = totalTime;
        request.episode = episode;
        // The upload does not gate the local save below, so the local row is written whether or
        // not the server call later succeeds.
        SendVideoHistory(request);
        // userId is null when secondTokenData is missing; SqlQuote then turns it into an empty
        // string literal in inserts and updates.
        var userId = SingletonSuperMono<AccountManager>.Instance.secondTokenData?.userId;
        // Local rows on this path are keyed by mId = assetId, and assetId is also passed as the
        // mId column value, so the contId and name updates hit the same row the key matched.
        GetDataSql(userId, name, contId, assetId, currentTime, "mId", assetId);
    }

    private void SendVideoHistory(WelvoZa.AddPlayHistoryRequest uploadHistoryRequest)
    {
        // The request is serialized with Json.NET only for this log line; the outcome of
        // AddPlayHistory is likewise only logged, with nothing retried or reported back to
        // UpdateHistory.
        MGPLogger.LogInfo("SendHistory:" + JsonConvert.SerializeObject(uploadHistoryRequest));

        WelvoZa.MobileRequest.AddPlayHistory(uploadHistoryRequest, (isSuccess) =>
        {
            MGPLogger.LogInfo("添加历史记录====>" + (isSuccess ? "成功" : "失败"));
        }, (error) =>
        {
            MGPLogger.LogError("添加历史记录失败：" + error);
        });
    }

    #region 本地缓存播放历史记录管理
    /// <summary>
    /// Builds an SQL string literal by doubling each single quote and wrapping the result in single
    /// quotes: it's becomes 'it''s', and null becomes ''.
    /// </summary>
    private static string SqlQuote(string value)
    {
        return "'" + (value ?? "").Replace("'", "''") + "'";
    }
    /// <summary>
    /// Stores the play mode and type in the playMode table, keyed by contId and the signed-in
    /// user's ID.
    /// </summary>
    public void UpdatePlayMode(string contId,string name, string assetId,string playMode, string playType)
    {
        var userId = SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId;
        GetPlayModeSql(userId, name, contId, assetId, playMode, playType,"contId", contId);
    }
    /// <summary>
    /// Upserts a playback position. When a row matches, currentTime, contId and name are each
    /// compared with the stored value and rewritten only if different, and contId only in the
    /// history table. With no match, one row is inserted with values in the order userId, name,
    /// contId, mId, currTime and no column names, so that order has to match the table's columns.
    /// Any exception is logged and swallowed, so callers never see a failure.
    /// </summary>
    public void GetDataSql(string userId, string name, string contId,string mId, string currTime, string field, string fieldVaule, string tableName = "history")
    {
        try
        {
            // The key and the user are matched together: another user's row with the same key is
            // neither read nor rewritten, and this user gets a row of their own.
            string[] keys = { field, "userID" }, keyValues = { fieldVaule, userId };
            // Existence is tested through the currentTime column, and the same key arrays are
            // reused for the three reads below.
            if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND(tableName, keys, "currentTime", keyValues))
            {
                var time = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, keys, "currentTime", keyValues);
                var contIdTemp = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, keys, "contId", keyValues);
                var nameTemp = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, keys, "name", keyValues);
                // Comparison is plain string equality, so "12" and "12.0" count as different and
                // cause a write.
                if (currTime != time)
                {
                    // Only this update filters on the caller's field. The contId and name updates
                    // below always filter on mId (and the user).
                    SingletonSuperMono<SQLManager>.Instance.UpdateValuesAND(tableName, new string[] { "currentTime" }, new string[] { SqlQuote(currTime) }, keys, new string[] { SqlQuote(fieldVaule), SqlQuote(userId) });
                }
                if (contId != contIdTemp && tableName == "history")
                {
                    SingletonSuperMono<SQLManager>.Instance.UpdateValuesAND(tableName, new string[] { "contId" }, new string[] { SqlQuote(contId) }, new string[] { "mId", "userID" }, new string[] { SqlQuote(mId), SqlQuote(userId) });
                }
                if (name != nameTemp)
                {
                    SingletonSuperMono<SQLManager>.Instance.UpdateValuesAND(tableName, new string[] { "name" }, new string[] { SqlQuote(name) }, new string[] { "mId", "userID" }, new string[] { SqlQuote(mId), SqlQuote(userId) });
                }
                // Returning here keeps the insert below from adding a second row for a key that
                // already exists.
                return;
            }
            //当前数据不存在，新插入一个
            SingletonSuperMono<SQLManager>.Instance.InsertValues(tableName, new string[] { SqlQuote(userId), SqlQuote(name), SqlQuote(contId), SqlQuote(mId), SqlQuote(currTime) });

        }
        catch (System.Exception e)
        {
            MGPLogger.LogError("数据出错了！" + e);
        }
    }
    /// <summary>
    /// When no row matches, inserts values in the order userId, name, contId, mId, playMode,
    /// playType, with no column names.
    /// </summary>
    public void GetPlayModeSql(string userId, string name, string contId,string mId, string playMode, string playType, string field, string fieldVaule, string tableName = "playMode")
    {
        // Same upsert as GetDataSql (key and user matched together), but with no try/catch, so database errors reach the
        // caller.
        string[] keys = { field, "userID" }, keyValues = { fieldVaule, userId };
        if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND(tableName, keys, "playMode", keyValues))
        {
            var playModeTemp = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, keys, "playMode", keyValues);
            var playTypeTemp = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, keys, "playType", keyValues);
            // A change in either value rewrites both columns, in two separate update calls.
            if (playMode != playModeTemp|| playType!= playTypeTemp)
            {
                SingletonSuperMono<SQLManager>.Instance.UpdateValuesAND(tableName, new string[] { "playMode" }, new string[] { SqlQuote(playMode) }, keys, new string[] { SqlQuote(fieldVaule), SqlQuote(userId) });
                SingletonSuperMono<SQLManager>.Instance.UpdateValuesAND(tableName, new string[] { "playType" }, new string[] { SqlQuote(playType) }, keys, new string[] { SqlQuote(fieldVaule), SqlQuote(userId) });
            }
            return;
        }
        //当前数据不存在，新插入一个
        SingletonSuperMono<SQLManager>.Instance.InsertValues(tableName, new string[] {SqlQuote(userId), SqlQuote(name), SqlQuote(contId), SqlQuote(mId), SqlQuote(playMode), SqlQuote(playType) });
    }
    public void DeleteDataSql(string userId, string field, string fieldVaule, string tableName = "history")
    {
        // Deletes every row where userID and the given field both equal the quoted values; the "="
        // array gives one operator per key, in the same order.
        SingletonSuperMono<SQLManager>.Instance.DeleteValuesAND(tableName, new string[] { "userID", field }, new string[] { "=", "=" }, new string[] { SqlQuote(userId), SqlQuote(fieldVaule) });

    }
    /// <summary>
    /// 查看播放时间
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="field"></param>
    /// <param name="fieldVaule"></param>
    /// <param name="tableName"></param>
    /// <returns></returns>
    public string SeletDataSql(string userId, string field, string fieldVaule, string tableName = "history")
    {
        // Returns the stored currentTime string for the key and user, or null when no row matches.
        if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND(tableName, new string[] { field, "userID" }, "currentTime", new string[] { fieldVaule, userId }))
        {
            var time = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, new string[] { field, "userID" }, "currentTime", new string[] { fieldVaule, userId });
            return time;
        }
        return null;
    }
    /// <summary>
    /// 查询下载表中的字段值
    /// </summary>
    /// <param name="filedname"></param>
    /// <param name="returnFiledName"></param>
    /// <param name="filedValue"></param>
    /// <param name="useid"></param>
    /// <returns></returns>
    public string GetFileValueForKey(string filedname, string returnFiledName, string filedValue, string useid)
    {
        // Unlike the other lookups, a missing row yields "" rather than null; the existence check
        // is made on the requested column itself.
        string value = "";
        if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND("download", new string[] { filedname, "userID" }, returnFiledName, new string[] { filedValue, useid }))
        {
            value = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND("download", new string[] { filedname, "userID" }, returnFiledName, new string[] { filedValue, useid });
        }
        return value;
    }
    public string SeletEpisodeSql(string userId, string field, string fieldVaule, string tableName = "history")
    {
        // Despite the variable name, this returns the row's contId, or null when no row matches
        // the key and user.
        if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND(tableName, new string[] { field, "userID" }, "contId", new string[] { fieldVaule, userId }))
        {
            var time = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, new string[] { field, "userID" }, "contId", new string[] { fieldVaule, userId });
            return time;
        }
        return null;
    }
    /// <summary>
    /// Writes the end position, "0" by default, into the first table with a matching row: history
    /// by mId, then download by contId, then localmovie by path. The same fieldVaule is tried as
    /// each key, only one table is updated, and the localmovie step ignores userId. With no match
    /// nothing is written. This does not pass through UpdateHistory, so a "0" position does reach
    /// the local tables here.
    /// </summary>
    public void OnVideoEnd(string userId, string fieldVaule, string currTime="0")
    {
        if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND("history", new string[] { "mId", "userID" }, "currentTime", new string[] { fieldVaule, userId })) {
            SingletonSuperMono<SQLManager>.Instance.UpdateValuesAND("history", new string[] { "currentTime" }, new string[] { SqlQuote(currTime) }, new string[] { "mId", "userID" }, new string[] { SqlQuote(fieldVaule), SqlQuote(userId) });
        }
        else if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND("download", new string[] { "contId", "userID" }, "currentTime", new string[] { fieldVaule, userId }))
        {
            SingletonSuperMono<SQLManager>.Instance.UpdateValuesAND("download", new string[] { "currentTime" }, new string[] { SqlQuote(currTime) }, new string[] { "contId", "userID" }, new string[] { SqlQuote(fieldVaule), SqlQuote(userId) });
        }
        else if (SingletonSuperMono<SQLManager>.Instance.IsExistField("localmovie", "path", "currentTime", fieldVaule)) //本地视频格式
        {
            SingletonSuperMono<SQLManager>.Instance.UpdateValues("localmovie", new string[] { "currentTime" }, new string[] { SqlQuote(currTime) }, "path", "=", SqlQuote(fieldVaule));
        }
    }
    public string SeletSqlData(string userId, string field, string fieldVaule,string key,string value, string tableName = "history")
    {
        // Existence is checked on contId, but the result is read from the key column; the incoming
        // value argument is replaced by that result, and null is returned when no row matches.
        if (SingletonSuperMono<SQLManager>.Instance.IsExistFieldAND(tableName, new string[] { field, "userID" }, "contId", new string[] { fieldVaule, userId }))
        {
            value = SingletonSuperMono<SQLManager>.Instance.GetFieldValueAND(tableName, new string[] { field, "userID" }, key, new string[] { fieldVaule, userId });
            return value;
        }
        return null;
    }
    #endregion
}
