/*
 * Stores cache entries in a named database table through CommonSaveUtil. Text values are
 * AES-encrypted when isEncrypt is set, and byte arrays are stored as given. Numeric and string
 * types come back as text and are parsed per type, so an empty or missing entry reads as zero or
 * null. The constructor creates the table and starts a 60-second timer that trims it by cost,
 * count and age. The public limit fields start at their type maxima, and changes to them take
 * effect on the next tick.
 */
using MGPTimer = IxvoRa.Class.IXTALORTimer;
using MGPDataType = CyriNia.IXTALORDataType;
using CyriNia.SQL;
using IxvoRa.Class;
using IxvoRa.Method;
using IxvoRa.Security;
using System;
using System.Security.Cryptography;

namespace CyriNia
{
    // 硬盘缓存
    public class DiskCache : ICache
    {
        // 最大消耗，单位Byte
        public long costLimit;

        // 最大数量
        public int countLimit;

        // 超时时间，单位秒
        public long ageLimit;

        // 名称
        public string name;

        // 表示是否加密
        public bool isEncrypt ;

        // 加密KEY
        private string AESKeyString;

        // AES默认KEY
        private const string AES_DEFAULT_KEY = "YOUR_32_CHARACTER_AES_KEY_HERE__";

        /// <summary>
        /// 直接通过数据库进行优先级操作
        /// 默认表示 没有限制消耗大小
        /// 默认表示 没有限制缓存条目数量
        /// 默认表示 不需要超时时间
        /// 默认 会对 value 进行加密
        /// </summary>
        /// <param name="key">数据库名称</param>
        /// <param name="isEncryptValue">是否加密value</param>
        /// <param name="AESKey">加密KEY</param>
        public DiskCache(string key, bool isEncryptValue = true, string AESKey = AES_DEFAULT_KEY)
        {
            // The table is created before any other call uses name.
            CommonSaveUtil.AwakeTable(key);
            name = key;
            isEncrypt = isEncryptValue;
            // When no AESKey is passed, the AES_DEFAULT_KEY constant is used, so every such
            // instance shares one key.
            AESKeyString = AESKey;

            costLimit = long.MaxValue;
            countLimit = int.MaxValue;
            ageLimit = long.MaxValue;

            // Each DiskCache instance starts its own trim timer here.
            TrimRecursively();
        }

        // 是否存在
        public bool ContainsObjectForKey(string key)
        {
            return CommonSaveUtil.ContainsKey(name, key);
        }

        // 清除所有缓存
        public void RemoveAllObjects()
        {
            CommonSaveUtil.CleanTable(name);
        }

        // 清除缓存文件
        public void DeleteCache()
        {
            CommonSaveUtil.DeleteTable(name);
        }

        // 移除指定key
        public void RemoveObjectForKey(string key)
        {
            CommonSaveUtil.DeleteValue(name, key);
        }

        // 获取字符串
        private string StringForKey(string key)
        {
            string value = CommonSaveUtil.GetString(name, key);
            // Empty and missing both map to null before decryption, so AesDecrypt is never handed
            // an empty string.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            if (isEncrypt)
            {
                value = SecurityUtils.AesDecrypt(value, AESKeyString);
            }
            return value;
        }

        // 获取二进制数据
        private byte[] BytesForKey(string key)
        {
            // Byte entries skip decryption because SetObject never encrypts them.
            return CommonSaveUtil.GetBytes(name, key);
        }

        public int CacheSize()
        {
            return CommonSaveUtil.SizeTable(name);
        }

        // 存储数据
        public void SetObject(string key, object value, MGPDataType type)
        {
            // 表示对值进行加密
            if (type <= MGPDataType.String && isEncrypt)
            {
                // Relies on enum order: types ordered at or before String are treated as text. An
                // Int 42 is stored as the encrypted form of "42", while Bytes pass through
                // unencrypted.
                value = SecurityUtils.AesEncrypt(value.ToString(), AESKeyString);
            }

            CommonSaveUtil.setObject(name, key, value, type);
        }

        // 获取数据
        public object GetObject(string key, MGPDataType type)
        {
            if (type <= MGPDataType.String)
            {
                string value = StringForKey(key);
                bool isNull = string.IsNullOrEmpty(value);
                object obj = null;
                // A type that sorts at or before String but has no case here returns null.
                switch (type)
                {
                    case MGPDataType.Int:
                        // An empty or missing entry reads as 0, which cannot be told apart from a
                        // stored 0.
                        obj = isNull ? 0 : int.Parse(value);
                        break;
                    case MGPDataType.Float:
                        // The conditional has type float, so a missing entry comes back as a boxed
                        // 0f, not an int.
                        obj = isNull ? 0 : float.Parse(value);
                        break;
                    case MGPDataType.Long:
                        // Likewise boxed as long: a missing entry yields 0L.
                        obj = isNull ? 0 : long.Parse(value);
                        break;
                    case MGPDataType.String:
                        obj = value;
                        break;
                }
                return obj;
            }
            else if (type == MGPDataType.Bytes)
            {
                return BytesForKey(key);
            }
            return null;
        }

        // 循环执行，1分钟执行一次
        private void TrimRecursively()
        {
            var timer = new MGPTimer(60f, long.MaxValue);
            timer.AddAction((long index) => {
                TrimInAllCondition();
            });
            timer.Start();
        }


        // 在所有条件下修剪
        private void TrimInAllCondition()
        {
            // The order is cost, then count, then age; each step works on whatever the previous
            // one left.
            TrimToCost(costLimit);
            TrimToCount(countLimit);
            TrimToAge(ageLimit);
        }

        // 根据消耗执行修剪
        private void TrimToCost(long costLimit)
        {
            // The default long.MaxValue disables the cost trim.
            if (costLimit >= long.MaxValue)
            {
                return;
            }
            CommonSaveUtil.TrimToCost(name, costLimit);
        }

        // 根据缓存条目修剪
        private void TrimToCount(long countLimit)
        {
            // countLimit arrives widened from int, so its default int.MaxValue never reaches
            // long.MaxValue. The table trim is therefore called with int.MaxValue on each tick.
            if (countLimit >= long.MaxValue)
            {
                return;
            }
            CommonSaveUtil.TrimToCount(name, countLimit);
        }


        // 根据超时时长修剪
        private void TrimToAge(long ageLimit)
        {
            long nowSecond = MethodUtils.GetTimeStampSeconds();
            // This also covers the default: long.MaxValue is always at least the current
            // timestamp, so no age trim runs.
            if (ageLimit >= nowSecond)
            {
                return;
            }

            // The limit becomes a cutoff timestamp. With now at 1,000,000 and ageLimit at 3,600,
            // entries are trimmed against 996,400.
            long limitSecond = nowSecond - ageLimit;
            CommonSaveUtil.TrimToAge(name, limitSecond);
        }
    }
}
