/*
 * Holds one installed app's name, package, version, install times and icon texture. LitJson fills
 * it through the parameterless constructor, and the window copies it through the full constructor.
 */
using UnityEngine;

public class LocalApp
{
    public string appName;
    public string packageName;
    public Texture icon;
    public string versionName;
    public int versionCode;
    public string lastUpdateTime;
    public string firstInstallTime;

    public LocalApp(string appName, string packageName, string versionName, int versionCode, string lastUpdateTime, string firstInstallTime, Texture icon)
    {
        this.appName = appName;
        this.packageName = packageName;
        this.icon = icon;
        this.versionName = versionName;
        this.versionCode = versionCode;
        this.lastUpdateTime = lastUpdateTime;
        this.firstInstallTime = firstInstallTime;
    }

    /// <summary>
    /// Marks an unfilled record: versionCode is -1, both times are the string "-1", and every other
    /// field is null.
    /// </summary>
    public LocalApp()
    {
        appName = null;
        packageName = null;
        icon = null;
        versionName = null;
        versionCode = -1;
        lastUpdateTime = "-1";
        firstInstallTime = "-1";
    }
}
