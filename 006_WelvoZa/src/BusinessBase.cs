using UnityEngine;

/// <summary>
/// Every business runs base.Init before its own setup.
/// </summary>
public abstract class BusinessBase
{
    /// <summary>
    /// 频道列表每页的条数 (the list windows show 8 items per cell)
    /// </summary>
    protected const int CountEachPage = 8;

    public virtual void Init()
    {
        Debug.Log("HDX init business " + GetType().Name);
    }
}
