using UnityEngine;

/// <summary>
/// Every business runs base.Init before its own setup.
/// </summary>
public abstract class BusinessBase
{
    public virtual void Init()
    {
        Debug.Log("HDX init business " + GetType().Name);
    }
}
