/*
 * Sets global SDK options: logging on and the platform set to Unity Android.
 */
using UnityEngine;
using LANMETO.Engine;

public class LanmetoSetting : MonoBehaviour
{
    /// <summary>
    /// A static constructor runs once, before the type is first used.
    /// </summary>
    static LanmetoSetting()
    {
        LANMETO.utils.LanmetoLog.LogEnable = true;
        LanmetoSdkConfig.LANMETO_PLATFORM = LanmetoSdkConfig.PLATFORM.LANMETO_UNITY_ANDROID;
    }

    void Start()
    {
       
    }

    void Update()
    {
    }
}
