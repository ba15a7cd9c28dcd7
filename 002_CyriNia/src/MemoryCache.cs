/*
 * In-memory LRU cache whose entries live in a MemoryCacheLinkedMap, touched only under _locker.
 * Every write and read stamps the entry with the current second and moves it to the head, so the
 * tail holds the least recently used, oldest-stamped entry. Cost and count limits are checked
 * right after each write, and a 5-second timer runs all three trims. Only byte arrays carry a
 * cost, equal to their length in bytes; every other value counts as zero.
 */
using MGPTimer = IxvoRa.Class.IXTALORTimer;
using MGPDataType = CyriNia.IXTALORDataType;
using System;
using IxvoRa.Method;
using IxvoRa.Class;

namespace CyriNia
{
    // 缓存节点
    public class MemoryCacheNode
    {
        // 上一个节点
        public MemoryCacheNode prev;

        // 下一个节点
        public MemoryCacheNode next;

        // 键
        public string key;

        // 值
        public object value;

        // 表示该节点消耗多少
        public long cost;

        // 缓存时间
        public long time;
    }

    // 内存缓存
    public class MemoryCache : ICache
    {
        // 最大消耗，单位Byte
        public long costLimit;

        // 最大数量
        public int countLimit;

        // 超时时间，单位秒
        public long ageLimit;

        /// <summary>
        /// The map is not thread-safe by itself; every use here is wrapped in lock (_locker).
        /// </summary>
        private MemoryCacheLinkedMap _lru;
        /// <summary>
        /// NodeForKey and ContainsObjectForKey take this lock again from callers that already hold
        /// it, which works because C# locks are reentrant on the same thread.
        /// </summary>
        private object _locker = new object();

        public MemoryCache()
        {
            // Maximum values disable all three limits until a caller lowers them.
            costLimit = Int64.MaxValue;
            countLimit = Int32.MaxValue;
            ageLimit = Int64.MaxValue;
            _lru = new MemoryCacheLinkedMap();
            TrimRecursively();
        }

        // 是否存在
        public bool ContainsObjectForKey(string key)
        {
            lock (_locker)
            {
                // Reads the dictionary directly, so the entry's time is not refreshed and the node
                // is not moved.
                return this._lru._dict.ContainsKey(key);
            }
        }

        public void DeleteCache()
        {
            // Memory has no file to delete, so this is the same as RemoveAllObjects.
            RemoveAllObjects();
        }

        // 清除所有
        public void RemoveAllObjects()
        {
            lock (_locker)
            {
                this._lru.RemoveAll();
            }
        }

        public void RemoveObjectForKey(string key)
        {
            lock (_locker)
            {
                MemoryCacheNode node = this.NodeForKey(key);
                if (node != null)
                {
                    this._lru.RemoveNode(node);
                }
            }
        }

        /// <summary>
        /// The type is not stored in the node, so it has no effect on memory storage.
        /// </summary>
        public void SetObject(string key, object value)
        {
            SetObject(key, value, MGPDataType.String);
        }

        // 存储对象
        public void SetObject(string key, object value, MGPDataType type)
        {
            long cost = 0;
            // This is an exact type check: only byte[] gets a cost, so costLimit bounds only byte
            // arrays. A 2,048-byte image costs 2,048.
            if (value?.GetType() == typeof(byte[]))
            {
                byte[] bytes = (byte[])value;
                cost = bytes.Length;
            }
            SetObject(key, value, type, cost);
        }


        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="type">数据类型</param>
        /// <param name="cost">缓存值消耗,单位Byte</param>
        public void SetObject(string key, object value, MGPDataType type, long cost)
        {
            if (string.IsNullOrEmpty(key))
            {
                Logger.LogWarning("key is null");
                return;
            }

            // Storing null deletes the key instead, so a cached value is never null and GetObject
            // can use null to mean a miss.
            if (value == null)
            {
                RemoveObjectForKey(key);
                return;
            }
            lock (_locker)
            {
                MemoryCacheNode node = this.NodeForKey(key);
                long now = MethodUtils.GetTimeStampSeconds();
                if (node != null)
                {
                    // Adjusts the total by the difference: replacing a 500-byte value with a
                    // 300-byte one lowers totalCost by 200.
                    this._lru.totalCost -= node.cost;
                    this._lru.totalCost += cost;
                    node.cost = cost;
                    node.time = now;
                    node.value = value;
                    // Restamping and moving to the head keeps the list ordered by time, newest
                    // first.
                    this._lru.BringNodeToHead(node);
                }
                else
                {
                    node = new MemoryCacheNode
                    {
                        key = key,
                        value = value,
                        cost = cost,
                        time = now
                    };
                    this._lru.InsertNodeAtHead(node);
                }

                if (this._lru.totalCost > costLimit)
                {
                    this.TrimToCost(costLimit);
                }

                // A write adds at most one entry, so dropping one tail node is enough when the
                // count was within the limit before. With countLimit 2 and three entries, the
                // oldest goes.
                if (this._lru.totalCount > countLimit)
                {
                    this._lru.RemoveTailNode();
                }
            }
        }

        // 获取默认值
        private object defaultValue(MGPDataType type)
        {
            // Numeric types default to zero and all others to null; GetObject uses this for both
            // misses and empty keys.
            if (type == MGPDataType.Float || type == MGPDataType.Int || type == MGPDataType.Long)
            {
                // Numeric misses return 0 boxed as the asked type, so callers can unbox it to it.
                return type == MGPDataType.Float ? 0f : type == MGPDataType.Long ? 0L : (object)0;
            }
            return null;
        }

        // 获取value
        public object GetObject(string key, MGPDataType type)
        {
            if (string.IsNullOrEmpty(key))
            {
                return defaultValue(type);
            }

            lock (_locker)
            {
                MemoryCacheNode node = this.NodeForKey(key);
                if (node != null)
                {
                    // A read counts as use: it restamps the time and moves the node to the head,
                    // postponing its age expiry.
                    node.time = MethodUtils.GetTimeStampSeconds();
                    this._lru.BringNodeToHead(node);
                    return node.value;
                }
                return defaultValue(type);
            }
        }

        /// <summary>
        /// Single-argument reads use the String type, so a miss returns null.
        /// </summary>
        public object GetObject(string key)
        {
            return GetObject(key, MGPDataType.String);
        }

        // 获取指定的节点
        private MemoryCacheNode NodeForKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            lock (_locker)
            {
                // Both dictionary lookups run under one lock, so the key cannot vanish between the
                // check and the index.
                MemoryCacheNode node = ContainsObjectForKey(key) ? this._lru._dict[key] : null;
                return node;
            }
        }


        // 循环执行，5秒执行一次
        private void TrimRecursively()
        {
            // Each MemoryCache starts its own 5-second timer from its constructor.
            var timer = new MGPTimer(5f, Int64.MaxValue);
            timer.AddAction((Int64 index) => {
                TrimInAllCondition();
            });
            timer.Start();
        }


        // 在所有条件下修剪
        private void TrimInAllCondition()
        {
            this.TrimToCost(this.costLimit);
            this.TrimToCount(this.countLimit);
            this.TrimToAge(this.ageLimit);
        }

        // 根据消耗执行修剪
        private void TrimToCost(long costLimit)
        {
            bool finish = false;
            lock (_locker)
            {
                // A limit of 0 clears everything at once instead of removing nodes one by one.
                if (costLimit == 0)
                {
                    this._lru.RemoveAll();
                    finish = true;
                }
                else if (this._lru.totalCost <= costLimit)
                {
                    finish = true;
                }
            }
            if (finish) return;

            // The lock is taken once per removed node, so other threads can use the cache between
            // removals.
            while (!finish)
            {
                lock (_locker)
                {
                    if (this._lru.totalCost <= costLimit)
                    {
                        finish = true;
                    }
                    else
                    {
                        this._lru.RemoveTailNode();
                    }

                }
            }
        }

        // 根据缓存条目修剪
        private void TrimToCount(long countLimit)
        {
            bool finish = false;
            lock (_locker)
            {
                if (countLimit == 0)
                {
                    this._lru.RemoveAll();
                    finish = true;
                }
                else if (this._lru.totalCount <= countLimit)
                {
                    finish = true;
                }
            }
            if (finish) return;

            int tailCount = 0;
            while (!finish)
            {
                lock (_locker)
                {
                    if (this._lru.totalCount <= countLimit)
                    {
                        finish = true;
                    }
                    else
                    {
                        this._lru.RemoveTailNode();
                        tailCount++;
                    }
                }
            }
            Logger.LogInfo("------MemoryCache------ 根据条目数量清理了" + tailCount + "条数据");
        }

        // 根据超时时长修剪
        private void TrimToAge(long ageLimit)
        {
            bool finish = false;
            // now is read once before the loop, so every comparison uses the same moment.
            long now = MethodUtils.GetTimeStampSeconds();
            lock (_locker)
            {
                // A zero or negative ageLimit clears the cache.
                if (ageLimit <= 0)
                {
                    this._lru.RemoveAll();
                    finish = true;
                }
                else if (this._lru._tail != null && (now - this._lru._tail.time) <= ageLimit)
                {
                    finish = true;
                }
            }
            if (finish) return;

            int tailCount = 0;
            while (!finish)
            {
                lock (_locker)
                {
                    // Stops at the first tail that has not expired, because the time ordering
                    // makes every node nearer the head newer. With ageLimit 300 and now 1,000, a
                    // tail stamped 600 (age 400) is removed, and one stamped 800 (age 200) stops
                    // the loop.
                    if (this._lru._tail != null && (now - this._lru._tail.time) > ageLimit)
                    {
                        this._lru.RemoveTailNode();
                        tailCount++;
                    }
                    else
                    {
                        finish = true;
                    }
                }
            }
            Logger.LogInfo("------MemoryCache------ 根据有效期清理了" + tailCount + "条数据");
        }
    }
}
