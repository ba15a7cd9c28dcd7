/*
 * Lazily builds one SqliteConnection to a database file under Unity's persistentDataPath, choosing
 * the connection string by platform. The connection is kept in a static field, so every Connection
 * instance returns the same object. The getter only constructs the connection and does not open
 * it.
 */
using Mono.Data.Sqlite;
using IxvoRa.Class;
using UnityEngine;

namespace CyriNia.SQL
{
    internal class Connection : Singleton<Connection>
    {
        // 数据库文件名称
        const string PATH_DATABASE = "movieData.db";

        static SqliteConnection _SqlConnection;

        public SqliteConnection SqlConnection
        {
            get
            {
                if (_SqlConnection == null)
                {
                    Logger.LogInfo("------database------ path: " + GetDataPath());
                    // GetDataPath returns a connection string on every platform, so the
                    // connection string is never null.
                    _SqlConnection = new SqliteConnection(GetDataPath());
                }
                return _SqlConnection;
            }
        }

        /// <summary>
        /// Returns the bare file path with no connection-string prefix, unlike GetDataPath.
        /// </summary>
        public static string GetFilePath()
        {
            return Application.persistentDataPath + "/" + PATH_DATABASE;
        }
        static string GetDataPath()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                return "data source=" + Application.persistentDataPath + "/" + PATH_DATABASE;
            }
            else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "URI=file:" + Application.persistentDataPath + "/" + PATH_DATABASE;
            }
            // Standalone players and every other platform use the "data source=" form.
            return "data source=" + Application.persistentDataPath + "/" + PATH_DATABASE;
        }
    }
}
