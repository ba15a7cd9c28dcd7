/*
 * Implements a key-value store over SQLite and trims it to a cost, count or age limit. Every
 * instance shares the connection from Singleton<Connection> and reuses one SqliteCommand, so each
 * query sets that command's Parameters first and then its CommandText. Values go into one table
 * named by tableName, with columns for the key, a type code, a text value, a byte value, an update
 * time in seconds and a size. Writes are upserts: a COUNT query on the key picks an update or an
 * insert. Reads go through GetValue_Object. The trim methods delete the oldest rows, ordered by
 * update time, in batches of 16.
 */
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;
using System;
using static IxvoRa.Method.MethodUtils;
using IxvoRa.Class;

namespace CyriNia.SQL
{
    /// <summary>
    /// 封装了连接SQL，进行数据库操作函数
    /// </summary>
    abstract class SqlData
    {
        //SQL语句公共的部分
        SqliteConnection SqlConnection;

        /// <summary>
        /// The one command that every query method reuses. Each method clears and refills its
        /// Parameters before running, so a nested query such as ContainsKey must finish before the
        /// outer method adds its own parameters.
        /// </summary>
        SqliteCommand SqlCommand;

        /// <summary>
        /// Holds the reader from the most recent ExecuteReader call so that Close can close it.
        /// Only the latest reader is kept.
        /// </summary>
        SqliteDataReader SqlDataReader;
        /// <summary>
        /// Appears in all SQL text built by the instance methods. It must be set before LoadData or
        /// any query, because the statements are built by string concatenation and need it.
        /// </summary>
        public string tableName;

        /// <summary>
        /// Parallel lists: the name at index i gets the type at index i when LoadData creates the
        /// table.
        /// </summary>
        readonly List<string> COL_NAMES;
        readonly List<string> COL_TYPES;





        /// <summary>
        /// 构造函数
        /// </summary>
        public SqlData()
        {
            // The type code is stored as an integer and the value sits either in the text column
            // or in the byte column. Size and update time are integers used by the trim methods.
            this.COL_NAMES = new() { _KEY, _VALUE_TYPE, _VALUE_STRING, _VALUE_BYTES, _UPDATE_TIME, _SIZE };
            this.COL_TYPES = new() { "TEXT", "INTEGER", "TEXT", "VARBINARY", "INTEGER", "INTEGER" };

            // If the connection cannot be opened, the exception is only logged and SqlCommand
            // stays null, so later query calls on this instance fail at their first use of the
            // command.
            try
            {
                // Opens the shared connection only when it is not already open, so several
                // instances can build on one connection.
                SqlConnection = Singleton<Connection>.Instance.SqlConnection;
                if (SqlConnection.State != System.Data.ConnectionState.Open)
                {
                    SqlConnection.Open();
                }
                SqlCommand = SqlConnection.CreateCommand();
            }
            catch (Exception e) { Logger.LogInfo(e.ToString()); }
        }
        /// <summary>
        /// These static fields are set before any instance constructor runs, so the constructor can
        /// read them even though they are declared after it.
        /// </summary>
        readonly static string _KEY = "key", _VALUE_TYPE = "valueType", _VALUE_STRING = "valueString", _VALUE_BYTES = "valueBytes", _UPDATE_TIME = "updateTime", _SIZE = "size";
        //-------------------------------------操作数据库api----------------------

        /// <summary>
        /// 执行SQL语句，返回读取表的结果
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public SqliteDataReader ExecuteReader(string command)
        {
            // The command text is logged as written; values bound as parameters appear only as
            // their placeholders.
            Logger.LogInfo($"SQL:ExecuteReader {command}");
            SqlCommand.CommandText = command;
            // The reader stays open and is kept in SqlDataReader. The caller closes it;
            // GetValue_Object and the trim helpers do so once they finish reading.
            SqlDataReader = SqlCommand.ExecuteReader();
            return SqlDataReader;
        }

        /// <summary>
        /// 不返回任何东西
        /// </summary>
        /// <param name="command"></param>
        public void ExecuteNonQuery(string command)
        {
            Logger.LogInfo($"SQL:ExecuteNonQuery {command}");
            SqlCommand.CommandText = command;
            SqlCommand.ExecuteNonQuery();
        }



        /// <summary>
        /// 执行SQL语句查询数据，判断查询到的数据>0返回Ture，否则返回False
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public bool ExecuteScalar(string command)
        {
            Logger.LogInfo($"SQL:ExecuteScalar {command}");
            SqlCommand.CommandText = command;
            // Reads the first column of the first row, which the callers here always make a
            // COUNT(*) result. For example, a count of 2 gives true and 0 gives false.
            int countInt = Convert.ToInt32(SqlCommand.ExecuteScalar());
            Logger.LogInfo("result " + countInt);
            if (countInt > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 释放对象和内存
        /// </summary>
        public void Close()
        {
            // Disposes the command before closing the reader and the connection, then nulls each
            // one so a second call does nothing. The connection closed here is the one taken from
            // Singleton<Connection>.Instance.
            if (SqlCommand != null)
            {
                SqlCommand.Dispose();
                SqlCommand = null;
            }
            if (SqlDataReader != null)
            {
                SqlDataReader.Close();
                SqlDataReader = null;
            }
            if (SqlConnection != null)
            {
                SqlConnection.Close();
                SqlConnection = null;
            }
        }

        /// <summary>
        /// Builds a statement such as "Create Table T (key TEXT,valueType INTEGER,...)" from the
        /// two parallel lists. A comma goes after every column except the last. If the counts
        /// differ, the error is logged and no table is created.
        /// </summary>
        public void SQL_CreateTable(List<string> col, List<string> colType)
        {
            if (col.Count != colType.Count)
            {
                Logger.LogError("col Count != col Type Count.");
                return;
            }
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("Create Table ");
            ss.Append(tableName);
            ss.Append(" (");

            for (int i = 0; i < col.Count; i++)
            {
                ss.Append(col[i]);
                ss.Append(" ");
                ss.Append(colType[i]);
                if (i != col.Count - 1)
                {
                    ss.Append(",");
                }
            }
            ss.Append(")");
            this.ExecuteNonQuery(ss.ToString());
        }

        public void SQL_DeleteTable(string tableName)
        {
            // Returns quietly when the named table does not exist, so dropping a missing table
            // does not throw.
            if (!this.ExistTable(tableName))
            {
                return;
            }
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("drop table ");
            ss.Append(tableName);
            this.ExecuteNonQuery(ss.ToString());
        }

        public void SQL_CleanTable(string tableName)
        {
            // Deletes every row but keeps the table and its columns.
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("delete from ");
            ss.Append(tableName);
            this.ExecuteNonQuery(ss.ToString());
        }

        /// <summary>
        /// Inserts a row whose value goes in the text column. The type code, the current time in
        /// seconds and the size are written into the SQL text. The key and the value are bound as
        /// parameters.
        /// </summary>
        public void SQL_Insert_String(string key, string value, IXTALORDataType dateType)
        {
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("insert into ");
            ss.Append(tableName);
            ss.Append(" (");
            ss.Append(_KEY);ss.Append(",");
            ss.Append(_VALUE_TYPE);ss.Append(",");
            ss.Append(_VALUE_STRING);ss.Append(",");
            ss.Append(_UPDATE_TIME);ss.Append(",");
            ss.Append(_SIZE);
            ss.Append(") values (@key,");
            ss.Append(((int)dateType).ToString());ss.Append(",@value,");
            ss.Append(GetTimeStampSeconds());ss.Append(",");
            // Size is the byte count of the value under Encoding.Default, not its character count.
            ss.Append(Encoding.Default.GetBytes(value).Length);
            ss.Append(")");
            // Parameters are added after the statement is built and before ExecuteNonQuery, which
            // only sets CommandText, so the bindings reach this statement.
            SqlCommand.Parameters.Clear();
            SqlCommand.Parameters.Add(new SqliteParameter("@key", key));
            SqlCommand.Parameters.Add(new SqliteParameter("@value", value));
            this.ExecuteNonQuery(ss.ToString());
        }

        public void SQL_Insert_Bytes(string key, byte[] value)
        {
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("insert into ");
            ss.Append(tableName);
            ss.Append(" (");
            ss.Append(_KEY);ss.Append(",");
            ss.Append(_VALUE_TYPE);ss.Append(",");
            ss.Append(_VALUE_BYTES);ss.Append(",");
            ss.Append(_UPDATE_TIME);ss.Append(",");
            ss.Append(_SIZE);
            ss.Append(") values (@key,");
            ss.Append(((int)IXTALORDataType.Bytes).ToString());ss.Append(",");
            ss.Append("@col");ss.Append(",");
            ss.Append(GetTimeStampSeconds());ss.Append(",");
            ss.Append(value.Length);
            ss.Append(")");
            // Sets CommandText and runs the command directly instead of calling ExecuteNonQuery,
            // so this statement is not logged.
            SqlCommand.CommandText = ss.ToString();
            SqlCommand.Parameters.Clear();
            SqlCommand.Parameters.Add(new SqliteParameter("@key", key));
            var bytesParameter = new SqliteParameter("@col", value);
            SqlCommand.Parameters.Add(bytesParameter);
            SqlCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes the row for one key. A key with no row deletes nothing.
        /// </summary>
        public void SQL_Delete(string key)
        {
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("delete from ");
            ss.Append(tableName);
            ss.Append(" where ");
            ss.Append(_KEY);
            ss.Append(" = @key");
            SqlCommand.Parameters.Clear();
            SqlCommand.Parameters.Add(new SqliteParameter("@key", key));
            this.ExecuteNonQuery(ss.ToString());
        }

        /// <summary>
        /// Rewrites the text value, update time and size for an existing key. The type code is left
        /// unchanged, so the type given at first insert is kept.
        /// </summary>
        public void SQL_Update_String(string key, string value)//修改
        {
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("update ");
            ss.Append(tableName);
            ss.Append(" set ");
            ss.Append(_VALUE_STRING);ss.Append("=@value,");
            ss.Append(_UPDATE_TIME);ss.Append("=");
            ss.Append(IxvoRa.Method.MethodUtils.GetTimeStampSeconds());
            ss.Append(", "+_SIZE);ss.Append("=");
            ss.Append(Encoding.Default.GetBytes(value).Length);
            ss.Append(" where ");
            ss.Append(_KEY);ss.Append("=@key; ");
            SqlCommand.Parameters.Clear();
            SqlCommand.Parameters.Add(new SqliteParameter("@key", key));
            SqlCommand.Parameters.Add(new SqliteParameter("@value", value));
            this.ExecuteNonQuery(ss.ToString());
        }

        /// <summary>
        /// Byte version of the update: it replaces the byte column and sets size to the array
        /// length. Like the byte insert, it runs the command without logging it.
        /// </summary>
        public void SQL_Update_Bytes(string key, byte[] value)
        {
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("update ");
            ss.Append(tableName);
            ss.Append(" set ");
            ss.Append(_VALUE_BYTES);ss.Append("=@col,");
            ss.Append(_UPDATE_TIME);ss.Append("=");
            ss.Append(GetTimeStampSeconds());
            ss.Append(", "+_SIZE);ss.Append("=");
            ss.Append(value.Length);
            ss.Append(" where ");
            ss.Append(_KEY);ss.Append("=@key; ");
            SqlCommand.CommandText = ss.ToString();
            SqlCommand.Parameters.Clear();
            SqlCommand.Parameters.Add(new SqliteParameter("@key", key));
            var bytesParameter = new SqliteParameter("@col", value);
            SqlCommand.Parameters.Add(bytesParameter);
            SqlCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// The key argument goes into the SQL text as the column list and is not bound as a
        /// parameter. The result is true whenever a reader comes back, even with zero rows; the
        /// open reader is left in SqlDataReader. Any exception is logged and gives false.
        /// </summary>
        public bool SQL_Select(string key)
        {
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("select ");
            ss.Append(key);
            ss.Append(" from ");
            ss.Append(tableName);

            try
            {
                this.SqlDataReader = ExecuteReader(ss.ToString());
                if (SqlDataReader != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Logger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// 通过key判断数据是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns>返回是否存在</returns>
        public bool SQL_ExistKey(string key)
        {
            // Counts the rows with this key and returns true when the count is above zero, so
            // duplicate keys still give true.
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("SELECT COUNT(*) FROM ");
            ss.Append(tableName);
            ss.Append(" where ");
            ss.Append(_KEY);
            ss.Append(" = @key;");
            SqlCommand.Parameters.Clear();
            SqlCommand.Parameters.Add(new SqliteParameter("@key", key));
            return this.ExecuteScalar(ss.ToString());
        }

        /// <summary>
        /// 表是否存在，不存在则创建
        /// </summary>
        public void LoadData()
        {
            // Creates the table with the fixed six-column layout only when sqlite_master has no
            // table of that name, so calling it more than once is harmless.
            if (!ExistTable(tableName))
            {
                SQL_CreateTable(COL_NAMES, COL_TYPES);
            }
        }

        /// <summary>
        /// 通过表名，判断该表是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>返回boolean类型</returns>
        public bool ExistTable(string tableName)
        {
            // The table name is bound as a parameter and matched against sqlite_master entries of
            // type 'table'.
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("SELECT COUNT(*) FROM sqlite_master where type='table' and name=@tableName;");
            SqlCommand.Parameters.Clear();
            SqlCommand.Parameters.Add(new SqliteParameter("@tableName", tableName));
            return this.ExecuteScalar(ss.ToString());
        }




        // 存储字符串
        public void SetValue_String(string key, string value, IXTALORDataType type)
        {
            // Upsert: ContainsKey runs its COUNT query first, and only then does the chosen method
            // rebind @key and @value on the shared command.
            if (ContainsKey(key))
            {
                SQL_Update_String(key, value);
            }
            else
            {
                SQL_Insert_String(key, value, type);
            }
        }
        // 存储字节数组
        public void SetValue_Bytes(string key, byte[] value)
        {
            // Byte version of the upsert, with the same order of steps: the existence check runs
            // before the write binds its own parameters.
            if (ContainsKey(key))
            {
                SQL_Update_Bytes(key, value);
            }
            else
            {
                SQL_Insert_Bytes(key, value);
            }
        }

        /// <summary>
        /// Wraps SQL_ExistKey. ContainsKey in turn wraps this method.
        /// </summary>
        public bool SQL_ContainsKey(string key)
        {
            return SQL_ExistKey(key);
        }

        public ReslutSQLData GetValue_Object(string key, object defaultValue)
        {
            // Starts from defaultValue, so a missing key, an unread row or an unknown type code
            // returns the default. The type field then keeps its default value unless a row is
            // read.
            var resultData = new ReslutSQLData();
            resultData.value = defaultValue;
            if (ContainsKey(key))
            {
                var ss = StringUtil.GetShareStringBuilder();
                ss.Append("select * from ");
                ss.Append(tableName);
                ss.Append(" where ");
                ss.Append(_KEY);
                ss.Append(" = @key;");
                SqlCommand.Parameters.Clear();
                SqlCommand.Parameters.Add(new SqliteParameter("@key", key));

                var reader = ExecuteReader(ss.ToString());

                // Reads only the first matching row if the key has duplicates.
                if (reader.Read())
                {
                    resultData.type = (IXTALORDataType)reader.GetInt32(reader.GetOrdinal(_VALUE_TYPE));

                    switch (resultData.type)
                    {
                        // Int32 and Float are read from the text column like strings, so callers
                        // get a string back for those types and must convert it themselves.
                        case IXTALORDataType.Int32:
                        case IXTALORDataType.Float:
                        case IXTALORDataType.String:
                        case IXTALORDataType.ObjectString:
                            resultData.value = reader.GetString(reader.GetOrdinal(_VALUE_STRING));
                            break;
                        case IXTALORDataType.Bytes:
                            int colIndex = reader.GetOrdinal(_VALUE_BYTES);
                            // Calling GetBytes with a null buffer returns the stored length. The
                            // second call then copies that many bytes into an array of exactly
                            // that size.
                            long length = reader.GetBytes(colIndex, 0, null, 0, 0);
                            byte[] byteArr = new byte[length];
                            length = reader.GetBytes(colIndex, 0, byteArr, 0, (int)length);
                            resultData.value = byteArr;
                            break;
                        default:
                            break;
                    }
                }
                // Closes the reader before returning, so the shared command can run the next
                // query.
                reader.Close();
            }
            return resultData;
        }

        public bool ContainsKey(string key)
        {
            return SQL_ContainsKey(key);
        }

        /// <summary>
        /// Casts the stored value to string. A row stored as Bytes would make this cast throw.
        /// </summary>
        public string GetValue_String(string key, string defaultValue = "")
        {
            if (ContainsKey(key))
            {
                var result = GetValue_Object(key, defaultValue);
                if (result.value != null)
                {
                    return (string)result.value;
                }
            }
            return defaultValue;
        }

        public byte[] GetValue_Bytes(string key)
        {
            if (ContainsKey(key))
            {
                // Passes null as the default, so a missing key gives null rather than an empty
                // array.
                var result = GetValue_Object(key, null);
                if (result.value != null)
                {
                    return (byte[])result.value;
                }
            }
            return null;
        }

        #region Cache 功能

        /// <summary>
        /// 已缓存的cost或总大小
        /// </summary>
        /// <returns></returns>
        public long GetTotalItemSize()
        {
            // sum(size) gives one column that is NULL when the table is empty. IsDBNull skips it,
            // so an empty table reports 0.
            long sum = 0;
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("select sum(size) from ");
            ss.Append(tableName);
            ss.Append(";");
            SqliteDataReader reader = ExecuteReader(ss.ToString());
            if (reader.Read())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!reader.IsDBNull(i))
                    {
                        long valueLong = reader.GetInt64(i);
                        sum += valueLong;
                    }
                }
            }
            reader.Close();
            return sum;
        }
        /// <summary>
        /// 已缓存的数据个数
        /// </summary>
        /// <returns></returns>
        long GetTotalItemCount()
        {
            // count(*) gives a single non-null column, so the loop adds exactly one value.
            long sum = 0;
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("select count(*) from ");
            ss.Append(tableName);
            ss.Append(";");
            SqliteDataReader reader = ExecuteReader(ss.ToString());
            if (reader.Read())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!reader.IsDBNull(i))
                    {
                        long valueLong = reader.GetInt64(i);
                        sum += valueLong;
                    }
                }
            }
            reader.Close();
            return sum;
        }



        /// <summary>
        /// Returns the count oldest rows by update time, each with only its key and size filled in.
        /// Ordinals 0 and 1 follow the order of the select list.
        /// </summary>
        List<ReslutSQLData> GetItemSizeInfoOrderByTimeAscWithLimit(int count)
        {
            var resultArry = new List<ReslutSQLData>();
            var ss = StringUtil.GetShareStringBuilder();
            ss.Append("select ");
            ss.Append(_KEY);
            ss.Append(", ");
            ss.Append(_SIZE);
            ss.Append(" from ");
            ss.Append(tableName);
            ss.Append(" order by ");
            ss.Append(_UPDATE_TIME);
            ss.Append(" asc limit ");
            ss.Append(count.ToString());
            ss.Append(";");
            SqliteDataReader reader = ExecuteReader(ss.ToString());
            while (reader.Read())
            {
                var data = new ReslutSQLData();
                data.key = reader.GetString(0);
                data.size = reader.GetInt64(1);
                resultArry.Add(data);
            }
            reader.Close();
            return resultArry;
        }


        /// <summary>
        /// The count query is run first, and the delete is skipped when the table is empty. Rows
        /// whose update time is below the given value are removed; rows exactly at it are kept.
        /// </summary>
        void DeleteItemsWithTimeEarlierThan(long time)
        {
            long count = GetTotalItemCount();
            if (count > 0)
            {
                var ss = StringUtil.GetShareStringBuilder();
                ss.Append("delete from ");
                ss.Append(tableName);
                ss.Append(" where ");
                ss.Append(_UPDATE_TIME);
                ss.Append(" < ");
                ss.Append(time.ToString());
                ss.Append(";");
                ExecuteNonQuery(ss.ToString());
            }
        }


        public void DeleteValue(string key)
        {
            SQL_Delete(key);
        }


        /// <summary>
        /// Works on the shared connection directly, not on an instance. The names of matching
        /// tables are collected first, and the reader is disposed before the transaction begins.
        /// All drops run in one transaction; if any fails, it is rolled back and the exception is
        /// rethrown.
        /// </summary>
        public static void DeleteAllCache()
        {
            List<string> tables = new();
            string sqlstr = "SELECT * FROM sqlite_master WHERE type='table' AND Name LIKE 'MGPVRCommon%'";
            var _command = Singleton<Connection>.Instance.SqlConnection.CreateCommand();
            if (Singleton<Connection>.Instance.SqlConnection.State != System.Data.ConnectionState.Open)
            {
                Singleton<Connection>.Instance.SqlConnection.Open();
            }
            _command.CommandText = sqlstr;
            using (var reader = _command.ExecuteReader())
            {
                while (reader.Read())
                    tables.Add(reader["Name"].ToString());
            }
            var transaction = Singleton<Connection>.Instance.SqlConnection.BeginTransaction();
            try
            {
                for (int i = 0; i < tables.Count; i++)
                {
                    SqliteCommand dropCmd = Singleton<Connection>.Instance.SqlConnection.CreateCommand();
                    // The table name is joined into the DROP text by concatenation, not bound as a
                    // parameter.
                    dropCmd.CommandText = "DROP TABLE " + tables[i];
                    dropCmd.ExecuteReader();
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        public void TrimToCost(long costLimit)
        {
            // A negative limit empties the table. A zero limit falls through to the deletion loop
            // below.
            if (costLimit >= long.MaxValue)
            {
                return;
            }
            if (costLimit < 0)
            {
                SQL_CleanTable(tableName);
                return;
            }
            // The running total is kept locally from each row's stored size, not queried again
            // after each delete.
            long totalItemSize = GetTotalItemSize();
            if (totalItemSize <= 0)
            {
                return;
            }
            if (totalItemSize <= costLimit)
            {
                return;
            }
            List<ReslutSQLData> items;
            // Each pass takes the 16 oldest remaining rows, since rows deleted earlier are already
            // gone, and deletes from the front until the total drops to the limit. For example,
            // with a limit of 100 and a total of 150, deleting rows of size 30 and then 40 leaves
            // 80, and the loop stops. The loop also ends when a pass returns no rows.
            do
            {
                items = GetItemSizeInfoOrderByTimeAscWithLimit(16);

                for (int i = 0; i < items.Count; i++)
                {
                    ReslutSQLData item = items[i];
                    if (totalItemSize > costLimit)
                    {
                        DeleteValue(item.key);
                        totalItemSize -= item.size;
                    }
                    else
                    {

                        break;
                    }
                }
            } while (totalItemSize > costLimit && items.Count > 0 && totalItemSize > 0);
            // Logs the real row count after trimming, which comes from the table, not the local
            // total.
            long totalCount = this.GetTotalItemCount();
            Logger.LogInfo("diskCache清理cost完毕，剩余" + totalCount + "条数据");
        }

        //控制缓存的文件个数在一定范围内
        public void TrimToCount(long countLimit)
        {
            if (countLimit >= long.MaxValue)
            {
                return;
            }
            // A zero or negative limit empties the table without checking its row count.
            if (countLimit <= 0)
            {
                SQL_CleanTable(tableName);
                return;
            }
            var totalCount = GetTotalItemCount();
            if (totalCount <= 0)
            {
                return;
            }
            if (totalCount <= countLimit)
            {
                return;
            }
            List<ReslutSQLData> items;
            // Deletes the oldest rows in batches of 16 and decrements the local count for each.
            // For example, 40 rows with a limit of 20 take 16 deletions in the first pass and 4 in
            // the second, leaving 20.
            do
            {
                items = GetItemSizeInfoOrderByTimeAscWithLimit(16);

                for (int i = 0; i < items.Count; i++)
                {
                    ReslutSQLData item = items[i];
                    if (totalCount > countLimit)
                    {
                        DeleteValue(item.key);
                       totalCount--;
                    }
                    else
                    {
                        break;
                    }
                }
            } while (totalCount > countLimit && items.Count > 0 && totalCount > 0);
            long newtotalCount = this.GetTotalItemCount();

            Logger.LogInfo("diskCache清理count完毕，剩余" + newtotalCount + "条数据");
        }

        public void TrimToAge(long ageLimit)
        {
            // A zero or negative limit makes no change, which is the reverse of TrimToCount, where
            // it empties the table.
            if (ageLimit <= 0)
            {
                return;
            }
            if (ageLimit >= long.MaxValue)
            {
                SQL_CleanTable(tableName);
                return;
            }
            // The limit is passed unchanged as the cutoff time, so rows whose stored update time
            // in seconds is below ageLimit are deleted.
            DeleteItemsWithTimeEarlierThan(ageLimit);
            var totalCount = GetTotalItemCount();
            Logger.LogInfo("diskCache清理age完毕，剩余" + totalCount + "条数据");
        }

        #endregion
    }
}
