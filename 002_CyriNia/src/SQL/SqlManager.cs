/*
 * Keeps a map from table name to a table object and forwards every cache operation to the object
 * registered under that name, with one lock held for the whole call. A table must first be added
 * with CreateTable; until then, or after DeleteTable, reads return their default, IsExistKey
 * returns false, and writes, deletes and trims do nothing. OnDestroy closes every registered
 * table.
 */
using System.Collections.Generic;
using IxvoRa.Class;

namespace CyriNia.SQL {
    internal class SqlManager : Singleton<SqlManager> {
        /// <summary>
        /// This one lock guards both the map and every call into a table object, so calls from
        /// different threads run one at a time.
        /// </summary>
        object _locker = new object();
        Dictionary<string, SqlData> sqlDatas = new Dictionary<string, SqlData>();

        public void OnAwake() {
        }
        public void OnDestroy() {
            lock (_locker) {
                foreach (var item in sqlDatas) {
                    item.Value.Close();
                }
            }
        }
        public void CreateTable(string name) {
            lock (_locker) {
                // A name that is already registered is left as it is, so calling CreateTable twice
                // keeps the first table object.
                if (!sqlDatas.ContainsKey(name)) {
                    sqlDatas.Add(name, new SqlCommonData(name));
                }
            }
        }
        public void DeleteTable(string name) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(name, out var data)) {
                    // The entry is removed after the table is deleted, so a later
                    // CreateTable with this name adds a new one.
                    data.SQL_DeleteTable(data.tableName);
                    sqlDatas.Remove(name);
                }
            }
        }
        public void CleanTable(string name) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(name, out var data)) {
                    data.SQL_CleanTable(data.tableName);
                }
            }
        }

        /// <summary>
        /// Returns false both when the table name is not registered and when the table lacks the
        /// key.
        /// </summary>
        public bool IsExistKey(string tableName, string key) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(tableName, out var data)) {
                    return data.SQL_ExistKey(key);
                }
                return false;
            }
        }

        public void SetObject(string eSqlType, string key, object values, IXTALORDataType type) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(eSqlType, out var data)) {
                    // This covers ObjectString (0) through Float (4), and the aliases share those
                    // values; each is stored as its ToString text, so the int 42 is stored as
                    // "42". A null value throws here.
                    if (type <= IXTALORDataType.Float) {
                        data.SetValue_String(key, values.ToString(), type);
                    }
                    else if (type == IXTALORDataType.Bytes) {
                        // Bytes (5) must be passed a byte[], or the cast throws
                        // InvalidCastException; any type above Bytes is not stored.
                        data.SetValue_Bytes(key, (byte[])values);
                    }
                }
            }
        }

        /// <summary>
        /// The same defaultValue comes back when the table name is not registered.
        /// </summary>
        public string GetString(string eSqlType, string key, string defaultValue = "") {
            lock (_locker) {
                if (sqlDatas.TryGetValue(eSqlType, out var data)) {
                    return data.GetValue_String(key, defaultValue);
                }
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns null when the table name is not registered.
        /// </summary>
        public byte[] GetBytes(string eSqlType, string key) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(eSqlType, out var data)) {
                    return data.GetValue_Bytes(key);
                }
                return null;
            }
        }

        public void DeleteValue(string eSqlType, string keys) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(eSqlType, out var data)) {
                    data.DeleteValue(keys);
                }
            }
        }

        /**
         * 根据存储总大小清除数据.
         * @param tableName 数据库表名.
         * @param costLimit 最大存储大小 > 0.	
         */
        public void TrimToCost(string tableName, long costLimit) {
            // The limit is passed on unchecked, and an unregistered table name does nothing.
            lock (_locker) {
                if (sqlDatas.TryGetValue(tableName, out var data)) {
                    data.TrimToCost(costLimit);
                }
            }
        }

        /**
         * 根据存储数量清除数据.
         * @param tableName 数据库表名.
         * @param countLimit 最大存储数量	 > 0.
         */
        public void TrimToCount(string tableName, long countLimit) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(tableName, out var data)) {
                    data.TrimToCount(countLimit);
                }
            }
        }
        /**
        * 根据存储时间清除数据.
        * @param tableName 数据库表名.
        * @param ageLimit 最大存储时间.	 > 0.	
        */
        public void TrimToAge(string tableName, long ageLimit) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(tableName, out var data)) {
                    data.TrimToAge(ageLimit);
                }
            }
        }

        /// <summary>
        /// 查询表总大小
        /// </summary>
        public int SizeTable(string tableName) {
            lock (_locker) {
                if (sqlDatas.TryGetValue(tableName, out var data)) {
                    // The size is narrowed to int with an unchecked cast, so a total above
                    // int.MaxValue wraps around.
                    return (int)data.GetTotalItemSize();
                }
                return 0;
            }
        }
    }
}
