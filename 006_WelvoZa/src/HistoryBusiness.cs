/*
 * Keeps a user's play history in step between the server and the local SQLite tables, and serves
 * paged history, download and favorite lists to the UI. Writes go to the server through
 * HTTPController and also into the history, download and playMode tables through SQLManager, keyed
 * by the logged-in user's ID from LoginBusiness. Init must run first, so that loginBusiness is set
 * before any method reads that ID. Reads either parse server pages in callbacks or group finished
 * downloads locally into pages of ten. The phone-page methods call the REST client directly, turn
 * response models into page classes by a JSON round trip, and report success or failure through
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using IxvoRa.Class;
using Newtonsoft.Json;
using WelvoZa;
using ZalteRia;

/// <summary>
/// 当前播放历史记录的业务类
/// </summary>
public class HistoryBusiness : BusinessBase
{
    /// <summary>
    /// 播放历史记录总个数
    /// </summary>
    public int dataCount;

    /// <summary>
    /// 获取历史记录总页数的回调函数
    /// </summary>
    public Action<int> OnGetHistoryPageCount
    {
        get;
        set;
    }
    /// <summary>
    /// 获取下载记录总页数的回调函数
    /// </summary>
    public Action<int> OnGetDownloadPageCount
    {
        get;
        set;
    }

    private bool isGetHistoryDataCount = false;//获取播放历史总页数（目的：查询数据库，查询过一次就不在查询了）

    LoginBusiness loginBusiness;

    public override void Init()
    {
        base.Init();
        if(loginBusiness == null)
        {
            // Fetched once and cached; every method that reads SecondaryToken.userInfo.userId
            // depends on it.
            loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }



    }

    /// <summary>
    /// 更新播放历史
    /// </summary>
    public void UpdateHistory(string contId, string name, string assetId, string currentTime, string totalTime)
    {
        // The server is updated first, then GetDataSql inserts or refreshes this user's local row
        // keyed by mId, which here is the assetId.
        HTTPController.Instance.SendHistory(contId, name, assetId, null, null, currentTime, totalTime);
        string userId = loginBusiness.SecondaryToken.userInfo.userId;//用户ID
        GetDataSql(userId, name, contId, assetId, currentTime, "mId", assetId);//插入数据到数据库表history中
    }

    /// <summary>
    /// 下载播放历史
    /// </summary>
    public void UpdateDownHistory(string contId, string name, string assetId, string currentTime, string playMode, string playType ,string totalTime = null)
    {
        // Without a total time no server update is sent, but the local row is still written;
        // playMode and playType are not used in this method.
        if(totalTime!= null)
        {
            HTTPController.Instance.SendHistory(contId, name, assetId, null, null, currentTime, totalTime);
        }
       
        string userId = loginBusiness.SecondaryToken.userInfo.userId;//用户ID
        GetDataSql(userId, name, contId, assetId, currentTime, "mId", assetId);//插入数据到数据库表history中
    }

    public void UpdatePlayMode(string contId, string name, string assetId, string playMode, string playType)
    {
        string userId = loginBusiness.SecondaryToken.userInfo.userId;//用户ID
        // playMode rows are keyed by contId and user, whereas history rows are keyed by mId.
        GetPlayModeSql(userId, name, contId, assetId, playMode, playType, "contId", contId);
    }


    /// <summary>
    /// 获取播放历史总页数
    /// </summary>
    public void GetHistoryData(int index, Action<string,int> OnGetHistoryData = null)
    {
        // The captured index, not resultIndex, is the value handed back to OnGetHistoryData.
        HTTPController.Instance.GetHistoryList(index, (responseText, resultIndex) => 
        {
            HistoryResponseData data = JsonUtility.FromJson<HistoryResponseData>(responseText);
            int count = 0;
            // Any code other than 200 reports 0. The value reported is body.count, the number of
            // records, and OnGetHistoryPageCount fires on every reply, before the data callback.
            if (data.code == 200)
            {
                count = data.body.count;
            }
            else
            {
                count = 0;
            }
            if (OnGetHistoryPageCount != null)
            {
                OnGetHistoryPageCount(count);//获取历史记录总数
            }

            if (OnGetHistoryData != null)
            {
                OnGetHistoryData(responseText,index);//获取播放历史数据
            }
        });
    }

    /// <summary>
    /// 获取下载历史总页数
    /// </summary>
    public void GetDownloadData(int index, Action<List<DownLoadVideoItem>> OnGetDownloadData)
    {
        // Finished TV downloads are merged by nameAll into one item that counts its episodes.
        // Every other task, whether a film or a TV task not yet loaded, becomes its own single
        // item with IsTV false. Three loaded episodes of one series plus one film give two items,
        // with counts 3 and 1.
        List<FileDownloadTask> dataList = FileDownloadManager.Instance.GetVideoDownloadFile();//获取所有下载任务
        List<DownLoadVideoItem> tempList = new List<DownLoadVideoItem>();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].isTV && dataList[i].state == FileDownloadState.loaded)
            {
                DownLoadVideoItem downLoadVideoItem = new DownLoadVideoItem();
                downLoadVideoItem.Name = dataList[i].nameAll;
                downLoadVideoItem.IsTV = true;
                // Membership is tested with DownLoadVideoItemComparer, and the existing item is
                // then found by Name.
                if (tempList.Contains(downLoadVideoItem, new DownLoadVideoItemComparer()))
                {
                    DownLoadVideoItem e = tempList.Find(s => s.Name == dataList[i].nameAll);
                    e.Count += 1;
                    e.VideoDownloadTasks.Add(dataList[i]);
                }
                else
                {
                    downLoadVideoItem.VideoDownloadTasks = new List<FileDownloadTask>();
                    downLoadVideoItem.Name = dataList[i].nameAll;
                    downLoadVideoItem.Count = 1;
                    downLoadVideoItem.VideoDownloadTasks.Add(dataList[i]);
                    tempList.Add(downLoadVideoItem);
                }
            }
            else
            {
                DownLoadVideoItem downLoadVideoItem = new DownLoadVideoItem();
                downLoadVideoItem.IsTV = false;
                downLoadVideoItem.Count = 1;
                downLoadVideoItem.Name = dataList[i].name;
                downLoadVideoItem.VideoDownloadTasks = new List<FileDownloadTask>() { dataList[i] };
                tempList.Add(downLoadVideoItem);
            }
        }
        Debug.LogError(string.Format("DownLoadVideoItem count: {0}", tempList.Count));
        if (tempList != null)
        {
            if (OnGetDownloadPageCount != null)
            {
                // Reports the number of grouped items, not the number of pages.
                OnGetDownloadPageCount(tempList.Count);//获取下载历史记录总数
            }

            // Pages of ten, with a 0-based index. With 23 items, index 1 has 20, which is not
            // above 23, so items 10..19 are taken; index 2 has 30 > 23, so it starts at 20 and
            // takes 23 % 10 = 3.
            List<DownLoadVideoItem> tempList1 = (index + 1) * 10 > tempList.Count ? tempList.GetRange(index * 10, tempList.Count % 10) : tempList.GetRange(index * 10, 10);

            if (OnGetDownloadData != null)
            {
                OnGetDownloadData(tempList1);//获取下载历史记录数据
            }
        }
    }

    /// <summary>
    /// 删除某一条播放历史记录或者删除多条播放历史记录
    /// </summary>
    public void DeleteHistoryData(string contId, string name, string assetId, string cleanUp, Action action = null)
    {
        // cleanUp is passed through to the server; locally, only this user's row whose mId equals
        // assetId is removed.
        HTTPController.Instance.DeleteHistory(contId, name, assetId, cleanUp, action);
        string userId = loginBusiness.SecondaryToken.userInfo.userId;//用户ID
        DeleteDataSql(userId, "mId", assetId);
    }

    /// <summary>
    /// 清空所有播放历史记录
    /// </summary>
    public void DeleteAllHistory(string contId, string name, string assetId, Action action)
    {
        HTTPController.Instance.DeleteHistory(contId, name, assetId, "1", action);//清空所有播放历史记录的请求
        // Empties this user's rows of the local history table; other users' rows are kept.
        string userId = loginBusiness?.SecondaryToken?.userInfo?.userId;//用户ID
        // A null userId becomes '' through ToSqlValue, so the delete then matches rows with an
        // empty userID.
        SQLManager.Instance.DeleteValuesAND("history", new string[] { "userID" }, new string[] { "=" }, new string[] { ToSqlValue(userId) });//清空数据库中该用户的数据
    }


    /// <summary>
    /// 从服务器获取播放历史，插入到数据库表history中
    /// </summary>
    public void GetHistoryDataForSql(int index)
    {
        // Nothing is synced when no one is logged in.
        if(loginBusiness.SecondaryToken == null)
        {
            return;
        }
        int totalCount = 0;
        // This first request is used only to learn the total. Every page from 0 to n-1 is then
        // fetched again through GetHistoryData, and each record is upserted into history. Each of
        // those pages also fires OnGetHistoryPageCount.
        HTTPController.Instance.GetHistoryList(index, (responseText, resultIndex) => 
        {
            HistoryResponseData data = JsonUtility.FromJson<HistoryResponseData>(responseText);
            if (data.code == 200)
            {
                HistoryResponseBodyData bodyData = data.body;
                totalCount = bodyData.count;
            }
            // Pages of ten, rounded up: 25 records give ceil(2.5) = 3 requests; a failed first
            // reply leaves totalCount 0, so no page is requested.
            int index1 = Mathf.CeilToInt(totalCount / 10.0f);//播放历史记录总页数
            for (int j = 0; j < index1; j++)
            {
                GetHistoryData(j, (results, responseIndex) => 
                {
                    HistoryResponseData data1 = JsonUtility.FromJson<HistoryResponseData>(results);
                    if (data1.code == 200)
                    {
                        HistoryResponseBodyData dataList = data1.body;
                        // A page is used only when the body's resultCode is "0000".
                        if (dataList.resultCode == "0000")
                        {
                            List<HistoryPHListData> tempList = dataList.PHList;
                            for (int i = 0; i < tempList.Count; i++)
                            {
                                // The user ID is read again for each record, so it reflects the
                                // login at the time the reply arrives.
                                string userId = loginBusiness.SecondaryToken.userInfo.userId;//用户ID
                                GetDataSql(userId, tempList[i].contName.ToString(), tempList[i].contId.ToString(), tempList[i].mId.ToString(),
                                    tempList[i].currTime.ToString(), "mId", tempList[i].mId.ToString());//插入数据到数据库表history中
                            }
                        }
                    }
                });
            }
        });
    }

    /// <summary>
    /// 插入数据到数据库表history中
    /// </summary>
    public void GetDataSql(string userId, string name, string contId, string mId, string currTime, string field, string fieldVaule, string tableName = "history")
    {
        // Upsert keyed by field and userID. When a row exists, currentTime, contId and name are
        // each rewritten only if they differ. contId is rewritten only in the history table, and
        // the contId and name updates match on mId rather than on field. Any exception is logged
        // and swallowed, so callers get no failure signal.
        try
        {
            // Only this user's row with the key is read and rewritten.
            string[] keys = { field, "userID" }, keyValues = { fieldVaule, userId };
            if (SQLManager.Instance.IsExistFieldAND(tableName, keys, "currentTime", keyValues))
            {
                string currTimeValue = SQLManager.Instance.GetFieldValueAND(tableName, keys, "currentTime", keyValues);//数据库中对应的currentTime
                string contIdValue = SQLManager.Instance.GetFieldValueAND(tableName, keys, "contId", keyValues);//数据库中对应的contId
                string nameValue = SQLManager.Instance.GetFieldValueAND(tableName, keys, "name", keyValues);//数据库中对应的name
                if (currTime != currTimeValue)
                {
                    SQLManager.Instance.UpdateValuesAND(tableName, new string[] { "currentTime" }, new string[] { ToSqlValue(currTime) }, keys, new string[] { ToSqlValue(fieldVaule), ToSqlValue(userId) });
                }
                if (contId != contIdValue)
                {
                    if (tableName == "history")
                    {
                        SQLManager.Instance.UpdateValuesAND(tableName, new string[] { "contId" }, new string[] { ToSqlValue(contId) }, new string[] { "mId", "userID" }, new string[] { ToSqlValue(mId), ToSqlValue(userId) });
                    }
                }
                if (name != nameValue)
                {
                    SQLManager.Instance.UpdateValuesAND(tableName, new string[] { "name" }, new string[] { ToSqlValue(name) }, new string[] { "mId", "userID" }, new string[] { ToSqlValue(mId), ToSqlValue(userId) });
                }
            }
            else
            {
                // Values are passed by position in the order userID, name, contId, mId,
                // currentTime.
                SQLManager.Instance.InsertValues(tableName, new string[] { ToSqlValue(userId), ToSqlValue(name), ToSqlValue(contId), ToSqlValue(mId), ToSqlValue(currTime) });
            }
        }
        catch (Exception e)
        {
            Debug.LogError("数据出错了！" + e);
        }
    }
    /// <summary>
    /// 下载历史播放
    /// </summary>
    public void UpdateDownLoadHistorySql(string userId, string name, string contId, string mId, string currTime, string playMode, string playType)
    {
        // Download rows are keyed by contId and user. An existing row has its time, playMode and
        // playType rewritten together; otherwise a seven-value row is inserted.
        if (SQLManager.Instance.IsExistFieldAND("download", new string[] { "contId", "userID" }, "currentTime", new string[] { contId, userId }))
        {
            SQLManager.Instance.UpdateValuesAND("download", new string[] { "currentTime", "playMode", "playType" },
                new string[] { ToSqlValue(currTime), ToSqlValue(playMode), ToSqlValue(playType) }, new string[] { "contId", "userID" }, new string[] { ToSqlValue(contId), ToSqlValue(userId) });

        }
        else
        {
            SQLManager.Instance.InsertValues("download", new string[] { ToSqlValue(userId), ToSqlValue(name), ToSqlValue(contId), ToSqlValue(mId), ToSqlValue(currTime), ToSqlValue(playMode), ToSqlValue(playType) });

        }
    }
    /// <summary>
    /// 删除数据库表history中对应的数据
    /// </summary>
    public void DeleteDataSql(string userId, string field, string fieldVaule, string tableName = "history")//删除表中数据
    {
        // Deletes the rows that match both the user and field = value, with both values quoted and
        // escaped by ToSqlValue.
        SQLManager.Instance.DeleteValuesAND(tableName, new string[] { "userID", field }, new string[] { "=", "=" }, new string[] { ToSqlValue(userId), ToSqlValue(fieldVaule) });
    }
    /// <summary>
    /// 从数据库表history中查询对应的数据
    /// </summary>
    public string SeletDataSql(string userId, string field, string fieldVaule, string tableName = "history")
    {
        // Returns the stored currentTime, or null when this user has no row with that key.
        if (SQLManager.Instance.IsExistFieldAND(tableName, new string[] { field, "userID" }, "currentTime", new string[] { fieldVaule, userId }))
        {
            string value = SQLManager.Instance.GetFieldValueAND(tableName, new string[] { field, "userID" }, "currentTime", new string[] { fieldVaule, userId });
            return value;
        }
        return null;
    }

    /// <summary>
    /// 获取Sqlite表download  通过filedname查询filedvalue
    /// </summary>
    /// <param name="filedname">要查询的字段名</param>
    /// <param name="returnFiledName">用谁查询</param>
    /// <param name="filedValue">用谁查询的字段值</param>
    /// <param name="useid">用户名</param>
    public string GetFileValueForKey(string filedname,string returnFiledName, string filedValue, string useid )
    {
        // Returns an empty string rather than null when no row matches.
        string value = "";
        if (SQLManager.Instance.IsExistFieldAND("download", new string[] { filedname, "userID" }, returnFiledName, new string[] { filedValue, useid }))
        {
            value = SQLManager.Instance.GetFieldValueAND("download", new string[] { filedname, "userID" }, returnFiledName, new string[] { filedValue, useid });
        }
        return value;
    }
    /// <summary>
    /// 从播放历史表中查询episode(强制更新需要使用)
    /// </summary>
    public string SeletEpisodeSql(string userId, string field, string fieldVaule, string tableName = "history")
    {
        // Probes contId for existence and returns the contId of the matching row, or null.
        if (SQLManager.Instance.IsExistFieldAND(tableName, new string[] { field, "userID" }, "contId", new string[] { fieldVaule, userId }))
        {
            string value = SQLManager.Instance.GetFieldValueAND(tableName, new string[] { field, "userID" }, "contId", new string[] { fieldVaule, userId });
            return value;
        }
        return null;
    }
    /// <summary>
    /// 回调点播结束后的时间
    /// </summary>
    public void OnVideoEnd(string userId, string fieldVaule, string currTime = "0")
    {
        // Tries history by mId, then download by contId, then localmovie by path (not per user),
        // and updates only the first table that has the key. "0" is stored when no time is given.
        if (SQLManager.Instance.IsExistFieldAND("history", new string[] { "mId", "userID" }, "currentTime", new string[] { fieldVaule, userId }))
        {
            SQLManager.Instance.UpdateValuesAND("history", new string[] { "currentTime" }, new string[] { ToSqlValue(currTime) }, new string[] { "mId", "userID" }, new string[] { ToSqlValue(fieldVaule), ToSqlValue(userId) });
        }
        else if (SQLManager.Instance.IsExistFieldAND("download", new string[] { "contId", "userID" }, "currentTime", new string[] { fieldVaule, userId }))
        {
            SQLManager.Instance.UpdateValuesAND("download", new string[] { "currentTime" }, new string[] { ToSqlValue(currTime) }, new string[] { "contId", "userID" }, new string[] { ToSqlValue(fieldVaule), ToSqlValue(userId) });
        }
        else if(SQLManager.Instance.IsExistField("localmovie", "path", "currentTime", fieldVaule))
        {
            SQLManager.Instance.UpdateValues("localmovie", new string[] { "currentTime" }, new string[] { ToSqlValue(currTime) }, "path", "=", ToSqlValue(fieldVaule));
        }
        
    }

    /// <summary>
    /// 获取播放模式
    /// </summary>
    public string SeletSqlData(string userId, string field, string fieldVaule, string key,string value, string tableName = "history")
    {
        // The incoming value parameter is overwritten and never read. The result is the column
        // named by key, or null when no row exists.
        if (SQLManager.Instance.IsExistFieldAND(tableName, new string[] { field, "userID" }, "contId", new string[] { fieldVaule, userId }))
        {
            value = SQLManager.Instance.GetFieldValueAND(tableName, new string[] { field, "userID" }, key, new string[] { fieldVaule, userId });
            return value;
        }
        return null;
    }

    public void GetPlayModeSql(string userId, string name, string contId, string mId, string playMode,string playType, string field, string fieldVaule, string tableName = "playMode")
    {
        // Upsert into playMode keyed by field and userID: when either playMode or playType
        // differs, both are rewritten, by two separate updates.
        string[] keys = { field, "userID" }, keyValues = { fieldVaule, userId };
        if (SQLManager.Instance.IsExistFieldAND(tableName, keys, "playMode", keyValues))
        {

                string playModeValue = SQLManager.Instance.GetFieldValueAND(tableName, keys, "playMode", keyValues);//数据库中对应的playMode
                string playTypeValue = SQLManager.Instance.GetFieldValueAND(tableName, keys, "playType", keyValues);//数据库中对应的playType
            if (playMode != playModeValue || playType != playTypeValue)
            {
                SQLManager.Instance.UpdateValuesAND(tableName, new string[] { "playMode" }, new string[] { ToSqlValue(playMode) }, keys, new string[] { ToSqlValue(fieldVaule), ToSqlValue(userId) });
                SQLManager.Instance.UpdateValuesAND(tableName, new string[] { "playType" }, new string[] { ToSqlValue(playType) }, keys, new string[] { ToSqlValue(fieldVaule), ToSqlValue(userId) });
            }
        }
        else
        {
            // Six values are passed by position: userID, name, contId, mId, playMode, playType.
            SQLManager.Instance.InsertValues(tableName, new string[] { ToSqlValue(userId), ToSqlValue(name), ToSqlValue(contId), ToSqlValue(mId), ToSqlValue(playMode), ToSqlValue(playType) });
        }
    }

    /// <summary>
    /// 生成带引号的SQL字符串值，单引号转义
    /// </summary>
    static string ToSqlValue(string value)
    {
        // Wraps the value in single quotes and doubles any inner quote, so it's becomes 'it''s';
        // null becomes ''.
        return "'" + (value == null ? "" : value.Replace("'", "''")) + "'";
    }

    #region 播放历史、收藏列表（手机端页面）

    /// <summary>
    /// 分页获取播放历史：start 为偏移，limit 为条数。请求失败或返回失败时调用 failed
    /// </summary>
    public Coroutine GetPlayHistoryData(int start, int limit, Action<List<PlayHistory>> success, Action failed)
    {
        // start and limit are sent as strings in the URI built by ToStringUri.
        var getRequest = new GetPlayHistoryRequest(start.ToString(), limit.ToString());
        string uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "private/uic_new/user-play-history/" +
                     getRequest.ToStringUri(getRequest);
        var post = Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<PlayHistoryResponseModel>>(RestMethod.Get, uri, RequestConfig.DefaultConfig(true));
        post.Send((body) =>
        {
            var response = body?.Body;
            // A missing body or an unsuccessful response calls failed; success receives the
            // converted list, which is empty when the list is null.
            if (response != null && response.isSuccess())
            {
                success?.Invoke(ToList<PlayHistory>(response.PlayHistoryList));
            }
            else
            {
                failed?.Invoke();
            }
        }, (error) =>
        {
            Debug.LogError("GetPlayHistoryData error:" + error);
            failed?.Invoke();
        });
        return post?.coroutine;
    }

    /// <summary>
    /// 取当前视频（按节目 mId，其次按 contId）的播放历史，没有或请求失败时回调 null
    /// </summary>
    public void GetPlayHistoryList(Action<PlayHistory> callback)
    {
        // With no current video, the callback gets null at once and no request is made.
        VideoSource video = VideoSourceAdapter.GetCurrentVideo();
        if (video == null)
        {
            callback?.Invoke(null);
            return;
        }
        LauncherRequest.GetPlayHistoryList(0, (list, index) =>
        {
            PlayHistoryModel history = null;
            if (list != null)
            {
                // Matches the programme mId first and falls back to contId; an empty assetId or
                // contId on the video disables that match.
                history = list.Find(h => h != null && !string.IsNullOrEmpty(video.assetId) && h.mId.ToString() == video.assetId)
                          ?? list.Find(h => h != null && !string.IsNullOrEmpty(video.contId) && h.contId == video.contId);
            }
            // The single model goes through ToList to become a PlayHistory.
            callback?.Invoke(history == null ? null : ToList<PlayHistory>(new List<PlayHistoryModel> { history })[0]);
        }, (error) =>
        {
            Debug.LogError("GetPlayHistoryList error:" + error);
            callback?.Invoke(null);
        });
    }

    /// <summary>
    /// 删除选中的播放历史（逐条请求），全部回来后回调是否都成功
    /// </summary>
    public void DeletePlayHistory(List<PlayHistory> histories, Action<bool> callback)
    {
        // Copies the input so the number of pending requests is fixed here; null or empty input
        // reports true at once.
        List<PlayHistory> list = histories == null ? new List<PlayHistory>() : new List<PlayHistory>(histories);
        if (list.Count == 0)
        {
            callback?.Invoke(true);
            return;
        }
        // Counts down once per finished request. The callback fires once, when the last reply
        // arrives, with true only if every delete succeeded; three deletes with one error give
        // false after the third reply.
        int pending = list.Count;
        bool allSuccess = true;
        Action<bool> onOne = (isSuccess) =>
        {
            allSuccess &= isSuccess;
            pending--;
            if (pending == 0)
            {
                callback?.Invoke(allSuccess);
            }
        };
        string userId = loginBusiness?.SecondaryToken?.userInfo?.userId;
        foreach (PlayHistory history in list)
        {
            string mId = history.mId.ToString();
            // Sends "0" as cleanUp for this single entry, unlike the "1" that DeleteAllHistory and
            // DeleteAllPlayHistory send.
            HTTPController.Instance.DeleteHistory(history.contId, history.contName, mId, "0", () => onOne(true), (error) =>
            {
                Debug.LogError("DeletePlayHistory error:" + error);
                onOne(false);
            });
            // The local row is removed as soon as the request is sent, not after the server
            // confirms, and only when a user ID is known.
            if (userId != null)
            {
                DeleteDataSql(userId, "mId", mId);
            }
        }
    }

    /// <summary>
    /// 清空播放历史
    /// </summary>
    public void DeleteAllPlayHistory(Action<bool> callback)
    {
        HTTPController.Instance.DeleteHistory(string.Empty, string.Empty, string.Empty, "1", () =>
        {
            // Local rows are cleared only after the server confirms; on error, nothing local
            // changes.
            SQLManager.Instance.DeleteValuesAND("history", new string[] { "userID" }, new string[] { "=" }, new string[] { ToSqlValue(loginBusiness?.SecondaryToken?.userInfo?.userId) });
            callback?.Invoke(true);
        }, (error) =>
        {
            Debug.LogError("DeleteAllPlayHistory error:" + error);
            callback?.Invoke(false);
        });
    }

    /// <summary>
    /// 分页获取收藏：start 为偏移，limit 为条数。请求失败或没有数据体时调用 failed
    /// </summary>
    public Coroutine GetCollectHistoryData(int start, int limit, Action<List<CollectHistory>> success, Action failed)
    {
        var getRequest = new GetUserFavoritesRequest();
        getRequest.start = start.ToString();
        getRequest.limit = limit.ToString();
        string uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "private/uic_new/user-favorites/" +
                     getRequest.ToStringUri(getRequest);
        var post = Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<GetUserFavoriteModel>>(RestMethod.Get, uri, RequestConfig.DefaultConfig(true));
        post.Send((body) =>
        {
            var response = body?.Body;
            // Success here needs only a body with data; a missing list becomes an empty list
            // through ToList.
            if (response != null && response.data != null)
            {
                success?.Invoke(ToList<CollectHistory>(response.data.PlayHistoryList));
            }
            else
            {
                failed?.Invoke();
            }
        }, (error) =>
        {
            Debug.LogError("GetCollectHistoryData error:" + error);
            failed?.Invoke();
        });
        return post?.coroutine;
    }

    /// <summary>
    /// 按收藏 id 删除选中的收藏
    /// </summary>
    public void DeletCollectHistory(List<CollectHistory> histories, Action<bool> callback)
    {
        // Items without a favoriteid are skipped; if none remain, true is reported and no request
        // is sent.
        List<string> ids = new List<string>();
        if (histories != null)
        {
            foreach (CollectHistory history in histories)
            {
                if (history != null && !string.IsNullOrEmpty(history.favoriteid))
                {
                    ids.Add(history.favoriteid);
                }
            }
        }
        if (ids.Count == 0)
        {
            callback?.Invoke(true);
            return;
        }
        SendDeleteFavorites(new DeleteUserFavoritesRequest(ids.ToArray()), callback);
    }

    /// <summary>
    /// 清空收藏
    /// </summary>
    public void DeletAllCollectHistory(Action<bool> callback)
    {
        // A request built with no ids is what asks the server to clear every favorite.
        SendDeleteFavorites(new DeleteUserFavoritesRequest(), callback);
    }

    private void SendDeleteFavorites(DeleteUserFavoritesRequest request, Action<bool> callback)
    {
        string url = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "private/uic_new/delete-user-favorites/";
        var post = Singleton<ClassFactory>.Instance.restClient.BuildRequest<DeleteUserFavoritesRequest, BaseResponseEntity<StandardResponse>>(RestMethod.Post, url, request, RequestConfig.DefaultConfig(true));
        post.Send((body) =>
        {
            // True only when the body is present and reports success.
            callback?.Invoke(body?.Body?.isSuccess() == true);
        }, (error) =>
        {
            Debug.LogError("DeleteUserFavorites error:" + error);
            callback?.Invoke(false);
        });
    }

    /// <summary>
    /// 把返回的模型列表转成页面用的子类列表（同一份 JSON 字段）；null 转成空列表
    /// </summary>
    static List<T> ToList<T>(object models)
    {
        // Round-trips through JSON so that response models become a list of T with the same field
        // names; null input or a null result gives an empty list.
        if (models == null)
        {
            return new List<T>();
        }
        return JsonConvert.DeserializeObject<List<T>>(JsonConvert.SerializeObject(models)) ?? new List<T>();
    }

    #endregion
}
