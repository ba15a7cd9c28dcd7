/*
 * App and button details, sent as extra in Appstore info events.
 */
using System;

/// <summary>
/// Appstore激活数据统计参数
/// </summary>
[System.Serializable]
public class AppstoreExtra
{
    public string appId;
    public string appName;
    public string version;
    public string pkgName;
    public string buttonName;
}
