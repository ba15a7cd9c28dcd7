/*
 * Tests the cache layers. MemoryCache evicts by entry count and by byte cost. DiskCache keeps each
 * named cache as its own table in the shared movieData.db file under the data directory. Cache
 * looks in memory first, falls back to disk and copies disk hits back into memory. Each test makes
 * its own table names, so tests that share the one database file never read each other's rows.
 */
using System;
using System.IO;
using CyriNia;
using IxvoRa.Security;
using Xunit;

namespace Tests
{
    public class CacheAndSqlTests
    {
        /// <summary>
        /// Reads World.DataDir only for its side effect, so World is set up before any cache in the
        /// test is made.
        /// </summary>
        public CacheAndSqlTests() { _ = World.DataDir; }

        /// <summary>
        /// The GUID suffix gives each cache its own table, even when tests share the database file.
        /// </summary>
        static string NewName(string prefix) => prefix + Guid.NewGuid().ToString("N");

        [Fact]
        public void MemoryCacheOverCountLimitEvictsLeastRecentlyUsed()
        {
            // Trace with a count limit of 2: a and b are set, and the read moves a ahead of b, so
            // setting c must evict b, the least recently used entry.
            var cache = new MemoryCache { countLimit = 2 };
            cache.SetObject("a", "A");
            cache.SetObject("b", "B");
            Assert.Equal("A", cache.GetObject("a")); // the read makes "a" the most recent
            cache.SetObject("c", "C");

            Assert.False(cache.ContainsObjectForKey("b"));
            Assert.True(cache.ContainsObjectForKey("a"));
            Assert.True(cache.ContainsObjectForKey("c"));

            // Setting null removes the entry and stores nothing.
            cache.SetObject("c", null, IXTALORDataType.String, 0);
            Assert.False(cache.ContainsObjectForKey("c"));
            cache.SetObject("a", null); // the short forms clear too
            Assert.False(cache.ContainsObjectForKey("a"));
            Assert.Equal(0L, (long)cache.GetObject("a", IXTALORDataType.Long)); // a miss unboxes to the asked type
        }

        [Fact]
        public void MemoryCacheOverCostLimitDropsOldestAndCountsReplacedCostOnce()
        {
            // Worked numbers: x costs 6, and adding y's 6 gives 12, which is over the limit of 10,
            // so the older x is dropped.
            var cache = new MemoryCache { costLimit = 10 };
            cache.SetObject("x", new byte[6], IXTALORDataType.Bytes);
            cache.SetObject("y", new byte[6], IXTALORDataType.Bytes);
            Assert.False(cache.ContainsObjectForKey("x"));
            Assert.True(cache.ContainsObjectForKey("y"));

            // Rewriting "y" replaces its cost (6 -> 4), so 4 + 6 stays within the limit.
            cache.SetObject("y", new byte[4], IXTALORDataType.Bytes);
            // If the old cost of 6 were still counted, z would bring the total to 6 + 4 + 6 = 16,
            // and y would be pushed out.
            cache.SetObject("z", new byte[6], IXTALORDataType.Bytes);
            Assert.True(cache.ContainsObjectForKey("y"));
            Assert.True(cache.ContainsObjectForKey("z"));
        }

        [Fact]
        public void DiskCacheRoundTripsStringAndBytesThroughSql()
        {
            var disk = new DiskCache(NewName("disk"));
            disk.SetObject("s", "first", IXTALORDataType.String);
            disk.SetObject("s", "héllo wörld", IXTALORDataType.String); // update of an existing row
            byte[] bytes = { 0, 1, 2, 255 };
            // The bytes include 0 and 255, so the round trip must keep both end values of a byte.
            disk.SetObject("b", bytes, IXTALORDataType.Bytes);

            Assert.Equal("héllo wörld", disk.GetObject("s", IXTALORDataType.String));
            Assert.Equal(bytes, (byte[])disk.GetObject("b", IXTALORDataType.Bytes));

            disk.RemoveObjectForKey("s");
            Assert.False(disk.ContainsObjectForKey("s"));
            Assert.Null(disk.GetObject("s", IXTALORDataType.String));
            // After s is removed, only the 4-byte array b is left, so CacheSize answers 4.
            Assert.Equal(bytes.Length, disk.CacheSize());
            Assert.True(File.Exists(Path.Combine(World.DataDir, "movieData.db")));
        }

        [Fact]
        public void DeletedDiskCacheIsMadeAgainAndOtherTablesKeepWorking()
        {
            var other = new DiskCache(NewName("other"));
            string name = NewName("deleted");
            // This cache is made and deleted at once, which drops its table while other still uses
            // the same database.
            new DiskCache(name).DeleteCache();
            other.SetObject("o", "still", IXTALORDataType.String); // the shared connection stays open
            Assert.Equal("still", other.GetObject("o", IXTALORDataType.String));

            var again = new DiskCache(name); // the same name makes the table again
            again.SetObject("k", "new", IXTALORDataType.String);
            Assert.Equal("new", again.GetObject("k", IXTALORDataType.String));
        }

        [Fact]
        public void CacheFindsDiskEntryAndCopiesItBackIntoMemory()
        {
            string name = NewName("cache");
            new Cache(name).SetObject("k", "v", IXTALORDataType.String); // written to disk at once

            var fresh = new Cache(name); // same table, empty memory
            // Memory entries are keyed by the MD5 of the key, so the test hashes "k" itself to
            // look inside memoryCache.
            string hashedKey = SecurityUtils.MD5Encrypt("k");
            Assert.True(fresh.ContainsObjectForKey("k"));
            // The disk hit found by ContainsObjectForKey does not fill memory; only the GetObject
            // read below copies the entry back.
            Assert.False(fresh.memoryCache.ContainsObjectForKey(hashedKey));
            Assert.Equal("v", fresh.GetObject("k", IXTALORDataType.String));
            Assert.True(fresh.memoryCache.ContainsObjectForKey(hashedKey));

            fresh.RemoveObjectForKey("k");
            Assert.False(fresh.ContainsObjectForKey("k"));
        }
    }
}
