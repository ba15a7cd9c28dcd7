/*
 * A singleton MonoBehaviour that owns one SQLite connection through SQLiteHelper and passes table
 * and row operations on to it. InitSQL has to run first: it opens movieData.db in the persistent
 * data folder and creates any missing tables among history, download, localmovie, searchhistory
 * and playMode, all with TEXT columns. Every other method forwards to the sql field, so they
 * depend on InitSQL having opened the database. The connection is closed in OnDestroy.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;

public class SQLManager : SingletonMono<SQLManager>
{
    private SQLiteHelper sql;
    private string path;

    //初始化sql，先打开数据库，如果不存在表则创建
    public void InitSQL()
    {
        OpenSQL();
        if(!ExistTable("history"))
        {
            CreateTable("history", new string[] { "userID", "name", "contId", "mId", "currentTime" }
                       , new string[] { "TEXT", "TEXT", "TEXT", "TEXT", "TEXT" });
        }

        if (!ExistTable("download"))
        {
            CreateTable("download", new string[] { "userID", "name", "contId", "mId", "currentTime", "playMode", "playType" }
                       , new string[] { "TEXT", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT" });
        }

        if (!ExistTable("localmovie"))
        {
            CreateTable("localmovie", new string[] { "path", "currentTime" ,"playMode", "playType" }
                       , new string[] { "TEXT", "TEXT","TEXT", "TEXT" });
        }

        if (!ExistTable("searchhistory"))
        {
            CreateTable("searchhistory", new string[] { "time", "keyword" }
                        , new string[] { "TEXT", "TEXT" });
        }

        // A download table with five or fewer columns, as counted by CheckColumnExists, is dropped
        // and recreated with the seven-column layout, which discards its rows. Because this check
        // runs after the create above, a table that was just created has seven columns and is
        // kept.
        if (ExistTable("download"))
        {
            int count = sql.CheckColumnExists("download");
            if(count <= 5)
            {
                DropTable("download");
                //需要重新创建用户下载记录表，不然会出问题
                CreateTable("download", new string[] { "userID", "name", "contId", "mId", "currentTime", "playMode", "playType" }
               , new string[] { "TEXT", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT" });
            }
        }

        // playMode is created last and has no column-count check.
        if (!ExistTable("playMode"))
        {
            CreateTable("playMode", new string[] { "userID", "name", "contId", "mId", "playMode", "playType" }
                       , new string[] { "TEXT", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT" });
        }
    }

    //打开数据库
    public void OpenSQL()
    {
        try
        {
            //PC 路径
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                path = "data source=" + Application.persistentDataPath + "/movieData.db";
            }
            //Android 路径
            else if (Application.platform == RuntimePlatform.Android)
            {
                // Android uses the URI form, for example "URI=file:" + persistentDataPath +
                // "/movieData.db", while the editor uses "data source=".
                path = "URI=file:" + Application.persistentDataPath + "/movieData.db";
            }

            sql = new SQLiteHelper(path);
            Debug.Log("打开数据库");
        }
        catch (Exception e)
        {
            // A failed open is only logged, and sql keeps whatever value it had before.
            Debug.Log("sql error :" + e);
        }
    }

    //创建表
    public void CreateTable(string tableName, string[] colNames, string[] colTypes)
    {
        sql.CreateTable(tableName, colNames, colTypes);
    }

    //插入数据
    public void InsertValues(string tableName, string[] values)
    {
        sql.InsertValues(tableName, values);
    }

    //判断是否存在表
    public bool ExistTable(string tableName)
    {
        return sql.ExistTable(tableName);
    }

    //判断_fieldName列下存在_value
    public bool IsExistField(string tableName, string fieldName, string needReturnFieldName, string value)
    {
        return sql.IsExistField(tableName, fieldName, needReturnFieldName, value);
    }

    //更新数据
    public void UpdateValues(string tableName, string[] colNames, string[] colValues, string key, string operation, string value)
    {
        sql.UpdateValues (tableName, colNames, colValues, key, operation, value);
    }

    //查询数据，获取fieldname列为value的needReturnFieldName
    public string GetFieldValue(string tableName, string fieldName, string needReturnFieldName, string value)
    {
        return sql.GetFieldValue(tableName, fieldName, needReturnFieldName, value);
    }

    //删除多个数据
    public void DeleteValuesAND(string tableName, string[] colNames, string[] operations, string[] colValues)
    {
        sql.DeleteValuesAND(tableName,colNames,operations,colValues);
    }

    //判断各列同时为对应值的行是否存在
    public bool IsExistFieldAND(string tableName, string[] fieldNames, string needReturnFieldName, string[] values)
    {
        // A matching row counts as existing when the AND lookup returns a non-null value for
        // needReturnFieldName.
        return sql.GetFieldValueAND(tableName, fieldNames, needReturnFieldName, values) != null;
    }

    //查询数据，获取各列同时为对应值的行的needReturnFieldName
    public string GetFieldValueAND(string tableName, string[] fieldNames, string needReturnFieldName, string[] values)
    {
        return sql.GetFieldValueAND(tableName, fieldNames, needReturnFieldName, values);
    }

    //更新各列同时为对应值的行
    public void UpdateValuesAND(string tableName, string[] colNames, string[] colValues, string[] keys, string[] keyValues)
    {
        sql.UpdateValuesAND(tableName, colNames, colValues, keys, keyValues);
    }

    //关闭游戏时，要关闭sql连接
    void OnDestroy()
    {
        sql.CloseConnection();
    }

    //获取该表间的前count条数据
    public List<string> ReadCountValue(string tableName , string orderfield , string fieldName , int count)
    {
        List<string> valuesList = new List<string>();
        // The list returned by the helper replaces the empty one created just above.
        valuesList = sql.ReadCountValue(tableName, orderfield, fieldName, count);
        return valuesList;
    }

    //删除前count数据
    public void DeleteValueCountByOrderField(string tableName , string orderfield , int count)
    {
        sql.DeleteCountData(tableName, orderfield, count);
    }

    //删除表全部数据
    public void DeleteTableData(string tableName)
    {
        sql.DeleteTableData(tableName);
    }

    //删除表
    public void DropTable(string tableName)
    {
        sql.DropTable(tableName);
    }
}
