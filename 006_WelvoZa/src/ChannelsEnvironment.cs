/*
 * Holds the single version environment the app runs with. Init installs an AppVersionEnvironment,
 * and GetVersionEnvironment hands that object to callers, logging an error and returning null if
 * Init has not run yet.
 */
using UnityEngine;
using DG.Tweening;
using IxvoRa.Class;

/// <summary>
/// 渠道环境
/// </summary>
public class ChannelsEnvironment : Singleton<ChannelsEnvironment>
{
    IVersionEnvironment currentVersionEnvironment;

    #region 版本初始化 以及版本配置切换
    public void Init()
    {
        SwitchAppEnvironment();
    }

    public IVersionEnvironment GetVersionEnvironment()
    {
        if (currentVersionEnvironment == null)
        {
            Debug.LogError("Please init SDKEnvironment first GetUIEnvironment");
            return null;
        }
        return currentVersionEnvironment;
    }

    /// <summary>
    /// 切换影院应用版本
    /// </summary>
    void SwitchAppEnvironment()
    {
        currentVersionEnvironment = new AppVersionEnvironment();
    }
    /// <summary>
    /// 切换学习机版本
    /// </summary>
    void SwitchLauncherEnvironment()
    {
        currentVersionEnvironment = new LauncherVersionEnvironment();
    }

    #endregion
}
