/*
 * Names three cache modes a request may use, None being zero.
 */
namespace ZalteRia
{
    public enum CacheType
    {
        None = 0,
        MemoryCache,
        MemoryDiskCache
    }
}
