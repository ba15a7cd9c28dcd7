/*
 * Treats download groups as equal when their Name strings match; a null Name hashes to zero.
 */
using System.Collections.Generic;

public class DownLoadVideoItemComparer : IEqualityComparer<DownLoadVideoItem>
{
    public bool Equals(DownLoadVideoItem x, DownLoadVideoItem y)
    {
        return x.Name == y.Name;
    }

    public int GetHashCode(DownLoadVideoItem obj)
    {
        return obj.Name?.GetHashCode() ?? 0;
    }
}
