/*
 * Two-level key-value cache that keeps each entry both in an in-memory LRU and in a named database
 * table. Reads check memory first and fall back to disk. Every keyed method rejects a null or
 * empty key, then MD5-hashes the key when the instance was built with isEncryptValue, so both
 * layers always see the same transformed key. Writes go to memory at once and to disk either
 * inline or on a worker through AsyncWorker. A read that is served from disk copies the value back
 * into memory. The static OnAwake and OnDestroy forward to the shared SqlManager singleton, which
 * the disk layer stores through.
 */
using MGPDataType = CyriNia.IXTALORDataType;
using CyriNia.SQL;
using IxvoRa.Async;
using IxvoRa.Security;
using System;
using UnityEngine;

namespace CyriNia
{
    public class Cache : ICache
    {
        // 磁盘缓存
        private DiskCache _diskCache;

        // 内存缓存
        private MemoryCache _memoryCache;

        public DiskCache diskCache
        {
            get => _diskCache;
        }

        public MemoryCache memoryCache
        {
            get => _memoryCache;
        }

        // 实例名称
        private string _name;

        /// <summary>
        /// Returns the name as given, not the MD5 hash used to name the disk table.
        /// </summary>
        public string name
        {
            get => _name;
        }

        // 是否加密KEY，true表示加密KEY
        private bool _isEncryptValue;

        public static void OnAwake()
        {
            SqlManager.Instance.OnAwake();
        }

        public static void OnDestroy()
        {
            SqlManager.Instance.OnDestroy();
        }

        /// <summary>
        /// Leaves both layers null, so only the (name, isEncryptValue) constructor yields a usable
        /// instance.
        /// </summary>
        public Cache()
        {
            Logger.LogError("不能用这个方法创建 Cache");
        }

        /// <summary>
        /// 初始化操作
        /// </summary>
        /// <param name="name">缓存实例的名称，不能为空</param>
        /// <param name="isEncryptValue">缓存的KEY是否进行加密，一般只有在显式的情况下需要为false</param>
        public Cache(string name, bool isEncryptValue = true)
        {
            // On a null or empty name the method returns early, so _diskCache and _memoryCache
            // stay null.
            if (string.IsNullOrEmpty(name))
            {
                Logger.LogError("Cache name is null");
                return;
            }
            _name = name;
            // Only the disk table name is hashed, so the same name always maps to the same table
            // name.
            name = SecurityUtils.MD5Encrypt(name);
            // The flag that hashes keys here also tells DiskCache whether to AES-encrypt text
            // values.
            _diskCache = new DiskCache(name, isEncryptValue);
            _memoryCache = new MemoryCache();
            this._isEncryptValue = isEncryptValue;
        }

        // 是否存在
        public bool ContainsObjectForKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Logger.LogWarning("key is null");
                return false;
            }

            if (_isEncryptValue)
            {
                key = SecurityUtils.MD5Encrypt(key);
            }
            // Short-circuits: the disk table is queried only when memory has no node for the key.
            return _memoryCache.ContainsObjectForKey(key) || _diskCache.ContainsObjectForKey(key);
        }

        /// <summary>
        /// With three arguments, C# picks this overload over the one whose isAsync is optional, so
        /// a plain three-argument call writes to disk synchronously.
        /// </summary>
        public void SetObject(string key, object value, MGPDataType type)
        {
            this.SetObject(key, value, type, false);
        }

        // 存储对象
        public void SetObject(string key, object value, MGPDataType type, bool isAsync = true)
        {
            if (string.IsNullOrEmpty(key))
            {
                Logger.LogWarning("key is null");
                return;
            }

            if (_isEncryptValue)
            {
                key = SecurityUtils.MD5Encrypt(key);
            }

            // 缓存到内存
            _memoryCache.SetObject(key, value, type);

            // 表示异步或同步执行
            if (isAsync)
            {
                // Memory is already updated, so reads on this instance see the value before the
                // background disk write finishes. The lambda captures the key after hashing.
                AsyncWorker.Dispatch_async(() => { _diskCache.SetObject(key, value, type); }, null);
            }
            else
            {
                _diskCache.SetObject(key, value, type);
            }
        }

        // 移除指定key
        public void RemoveObjectForKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Logger.LogWarning("key is null");
                return;
            }

            if (_isEncryptValue)
            {
                key = SecurityUtils.MD5Encrypt(key);
            }
            // 移除内存缓存
            _memoryCache.RemoveObjectForKey(key);

            // 移除磁盘缓存
            _diskCache.RemoveObjectForKey(key);
        }

        // 移除所有
        public void RemoveAllObjects()
        {
            // Empties both layers but keeps the disk table, unlike DeleteCache.
            _memoryCache.RemoveAllObjects();
            _diskCache.RemoveAllObjects();
        }

        // 清空硬盘缓存文件，不只是缓存表内容
        public void DeleteCache()
        {
            // Afterwards both layer fields are null, so the instance cannot serve any further
            // call.
            _memoryCache.DeleteCache();
            _diskCache.DeleteCache();
            _memoryCache = null;
            _diskCache = null;
        }

        // 缓存占用大小
        public int CacheSize()
        {
            // Reports only the disk table's size; memory usage is not counted.
            return _diskCache.CacheSize();
        }

        // 获取value
        public object GetObject(string key, MGPDataType type)
        {
            if (string.IsNullOrEmpty(key))
            {
                Logger.LogWarning("key is null");
                return null;
            }

            if (_isEncryptValue)
            {
                key = SecurityUtils.MD5Encrypt(key);
            }

            // 首先从内存缓存查找
            var value = _memoryCache.GetObject(key, type);
            Logger.LogInfo("memory key==" + key + "===" + value);
            // Disk is consulted only when memory returns null. MemoryCache returns null on a miss
            // for String and Bytes, but a boxed zero for the numeric types.
            if (value == null)
            {
                // 其次在硬盘查找
                value = _diskCache.GetObject(key, type);
                Logger.LogInfo("disk key==" + key + "===" + value);
                // Promoting a disk hit into memory makes the next read a memory hit.
                if (value != null)
                {
                    // 重新放入内存缓存
                    _memoryCache.SetObject(key, value, type);
                }
            }

            return value;
        }

        // 异步 获取value
        public void GetObjectByAsync(string key, MGPDataType type, Action<object> action)
        {
            // The callback runs exactly once on every path: with null here, synchronously on a
            // memory hit, or from the completion callback after the disk read.
            if (string.IsNullOrEmpty(key))
            {
                Logger.LogWarning("key is null");
                action?.Invoke(null);
                return;
            }

            if (_isEncryptValue)
            {
                key = SecurityUtils.MD5Encrypt(key);
            }

            // 首先从内存缓存查找
            object value = _memoryCache.GetObject(key, type);
            Logger.LogInfo("memory key==" + key + "===" + value);
            if (value == null)
            {
                // Both lambdas share the captured value variable: the first fills it on the
                // worker, and the second reads it when AsyncWorker runs the completion.
                AsyncWorker.Dispatch_async(() =>
                {
                    // 其次在硬盘查找
                    value = _diskCache.GetObject(key, type);
                },
                () =>
                {
                    // 主线程执行
                    Logger.LogInfo("disk key==" + key + "===" + value);
                    if (value != null)
                    {
                        // 重新放入内存缓存
                        _memoryCache.SetObject(key, value, type);
                    }
                    action?.Invoke(value);
                });
                return;
            }
            // On a memory hit, action runs before GetObjectByAsync returns.
            action?.Invoke(value);
        }
    }
}
