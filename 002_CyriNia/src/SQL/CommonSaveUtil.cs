/*
 * Static pass-through from the cache layer to the SqlManager singleton. Every call takes the table
 * name as its first argument, so each cache instance works in its own table. It adds no logic of
 * its own: defaults, return values and failures are whatever SqlManager gives.
 */
using MGPDataType = CyriNia.IXTALORDataType;
using IxvoRa.Class;
using System;

namespace CyriNia.SQL
{
    /// <summary>
    /// 本地存储 UserDefaults
    /// </summary>
    internal sealed class CommonSaveUtil
    {
        /// <summary>
        /// Called by DiskCache's constructor before that instance reads or writes the table.
        /// </summary>
        public static void AwakeTable(String tableName)
        {
            SqlManager.Instance.CreateTable(tableName);
        }

        /// 存储数据
        public static void setObject(String tableName, String key, object value, MGPDataType type)
        {
            SqlManager.Instance.SetObject(tableName, key, value, type);
        }

        /// 获取 string 类型的数据
        public static String GetString(String tableName, String key, String defaultValue = "")
        {
            // The default is an empty string, which DiskCache treats the same as a missing entry.
            return SqlManager.Instance.GetString(tableName, key, defaultValue);
        }

        public static byte[] GetBytes(String tableName, String key)
        {
            return SqlManager.Instance.GetBytes(tableName, key);
        }

        /// 移除缓存
        /// <param name="tableName">指定的表</param>
        public static void DeleteValue(string tableName, string key)
        {
            SqlManager.Instance.DeleteValue(tableName, key);
        }

        /// 清空表
        /// <param name="tableName">指定的表</param>
        public static void CleanTable(string tableName)
        {
            SqlManager.Instance.CleanTable(tableName);
        }

        /// 是否存在key值
        /// <param name="tableName">指定的表</param>
        /// <param name="key">cache标记</param>
        /// <returns> true表示存在</returns>
        public static bool ContainsKey(string tableName, string key)
        {
            return SqlManager.Instance.IsExistKey(tableName, key);
        }

        // 清除某个表
        public static void DeleteTable(string tableName)
        {
            SqlManager.Instance.DeleteTable(tableName);
        }

        /// <summary>
        /// 修剪消耗，使得满足总消耗小于等于指定条件
        /// </summary>
        /// <param name="costLimit">消耗限制</param>
        /// <param name="tableName">指定的表</param>
        public static void TrimToCost(string tableName, long costLimit)
        {
            // DiskCache skips this call when its cost limit is long.MaxValue.
            SqlManager.Instance.TrimToCost(tableName, costLimit);
        }

        /// <summary>
        /// 修剪条目数量，使得满足总数量小于等于指定条件
        /// </summary>
        /// <param name="countLimit">总数量限制</param>
        /// <param name="tableName">指定的表</param>
        public static void TrimToCount(string tableName, long countLimit)
        {
            SqlManager.Instance.TrimToCount(tableName, countLimit);
        }

        /// <summary>
        /// 按超时时间点修剪数据
        /// </summary>
        /// <param name="ageLimit">超时时间点，单位为秒</param>
        /// <param name="tableName">指定的表</param>
        public static void TrimToAge(string tableName, long ageLimit)
        {
            // The value passed is a cutoff timestamp in seconds, which DiskCache computes as now
            // minus its age limit.
            SqlManager.Instance.TrimToAge(tableName, ageLimit);
        }

        /// 表数据当前占用空间大小
        /// <return> 单位为Byte</return>
        public static int SizeTable(string tableName)
        {
            // The size is returned as an int number of bytes, so it cannot exceed int.MaxValue.
            return SqlManager.Instance.SizeTable(tableName);
        }
    }
}
