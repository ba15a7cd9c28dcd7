/*
 * Message payloads for MessageCenter. Each subclass fixes its messageName in its constructor, and
 * MessageCenter finds handlers by that name alone. A handler therefore receives an AbstractMessage
 * and must cast it to the class that uses its name. Some messages carry data such as results, JSON
 * text, values or download tasks. Others carry only a name and act as signals. Several carry
 * callbacks that the handler invokes with the result.
 */
using UnityEngine;

/// <summary>
/// Base of all messages; the protected constructor lets only subclasses create one, and each sets
/// messageName.
/// </summary>
public abstract class AbstractMessage
{
    /// <summary>
    /// The routing key. Lookup is case-sensitive, so a handler must use the exact spelling, for
    /// example On_LOCAL_APP_CALLBACK rather than the ON_ form the others use.
    /// </summary>
    public string messageName;
    protected AbstractMessage() { }
}

public class LoginResultMessage : AbstractMessage
{
    public bool isSuccess;
    public int resultCode;

    /// <summary>
    /// resultCode defaults to 0 when only the success flag is given; GlobalReturnCode.loginCodeDic
    /// holds user messages for login codes.
    /// </summary>
    public LoginResultMessage(bool isSuccess, int resultCode = 0)
    {
        messageName = "LOGIN_RESULT";
        this.isSuccess = isSuccess;
        this.resultCode = resultCode;
    }
}
public class SmsMessage : AbstractMessage
{
    public string result;

    public SmsMessage(string result)
    {
        messageName = "SMS_CALLBACK";
        this.result = result;
    }
}

public class PostResponseMessage : AbstractMessage
{
    public string result;
    public System.Action<string> onSuccess;
    public System.Action<string> onError;

    /// <summary>
    /// errorCallback is optional and defaults to null, so a handler must check onError before
    /// invoking it.
    /// </summary>
    public PostResponseMessage(string result, System.Action<string> callback, System.Action<string> errorCallback = null)
    {
        messageName = "POST_RESPONSE";
        this.result = result;
        onSuccess = callback;
        onError = errorCallback;
    }
}

public class GetHostIpMessage : AbstractMessage
{
    public string ipAddress;
    public System.Action<string> onGetHostIPCallback;

    /// <summary>
    /// Pairs a resolved host IP address with the callback that should receive it.
    /// </summary>
    public GetHostIpMessage(string ipAddress, System.Action<string> onGetHostIPCallback)
    {
        messageName = "ON_GET_HOSTIP_CALLBACK";
        this.ipAddress = ipAddress;
        this.onGetHostIPCallback = onGetHostIPCallback;
    }
}

public class GetWANIpMessage : AbstractMessage
{
    public string ipAddress;
    public System.Action<string> onGetWANIPCallback;

    /// <summary>
    /// Same shape as GetHostIpMessage but routed under its own name, so its handlers are registered
    /// separately.
    /// </summary>
    public GetWANIpMessage(string ipAddress, System.Action<string> onGetWANIPCallback)
    {
        messageName = "ON_GET_WANIP_CALLBACK";
        this.ipAddress = ipAddress;
        this.onGetWANIPCallback = onGetWANIPCallback;
    }
}

public class PackageChangeMessage : AbstractMessage
{
    public string result;
    public string appName;

    public PackageChangeMessage(string result, string appName)
    {
        messageName = "ON_PACKAGE_CHANGE";
        this.result = result;
        this.appName = appName;
    }
}

public class LocalMovieMessage : AbstractMessage
{
    public string json;

    public LocalMovieMessage(string json)
    {
        messageName = "ON_LOCAL_VIDEO_CALLBACK";
        this.json = json;
    }
}

public class LocalAppMessage : AbstractMessage
{
    public string json;
    public AndroidJavaObject iconMap;
    /// <summary>
    /// Holds an AndroidJavaObject for the app icons, which ties this message to the Android Java
    /// bridge.
    /// </summary>
    public LocalAppMessage(string json, AndroidJavaObject iconMap)
    {
        messageName = "On_LOCAL_APP_CALLBACK";
        this.json = json;
        this.iconMap = iconMap;
    }
}


#region 1.7
public class VolumeChangeMessage : AbstractMessage
{
    public int value;
    public VolumeChangeMessage(int value)
    {
        messageName = "ON_VOLUME_CHANGE";
        this.value = value;
    }
}

public class BluetoothChangeMessage : AbstractMessage
{
    public bool isOn;
    public BluetoothChangeMessage(bool isOn)
    {
        messageName = "BLUETOOTH_CHANGE";
        this.isOn = isOn;
    }
}

public class WifiRssiChangeMessage : AbstractMessage
{
    public int value;
    public WifiRssiChangeMessage(int value)
    {
        messageName = "WIFI_RSSI_CHANGE";
        this.value = value;
    }
}

#endregion 1.7

#region 下载相关
/// <summary>
/// DownloadNoNetMessage, DownloadFullDiskMessage and DownloadErrorMessage carry no data; the name
/// alone tells the handler which case occurred.
/// </summary>
public class DownloadNoNetMessage : AbstractMessage
{
    public DownloadNoNetMessage()
    {
        messageName = "DOWNLOAD_NONET";
    }
}
public class DownloadFullDiskMessage : AbstractMessage
{
    public DownloadFullDiskMessage()
    {
        messageName = "DOWNLOAD_DISK";
    }
}

public class DownloadErrorMessage : AbstractMessage
{
    public DownloadErrorMessage()
    {
        messageName = "DOWNLOAD_ERROR";
    }
}

/// <summary>
/// Passes the task itself, so one handler can serve every download task.
/// </summary>
public class DownloadTaskStateChangeMessage : AbstractMessage
{
    public FileDownloadTask task;
    public DownloadTaskStateChangeMessage(FileDownloadTask task)
    {
        messageName = "DOWNLOAD_TASK_STATE_CHANGE";
        this.task = task;
    }
}
public class DownloadTaskProgressChangeMessage : AbstractMessage
{
    public FileDownloadTask task;
    public DownloadTaskProgressChangeMessage(FileDownloadTask task)
    {
        messageName = "DOWNLOAD_TASK_PROGRESS_CHANGE";
        this.task = task;
    }
}
public class DownloadNumChangeMessage : AbstractMessage
{
    public int num;
    public DownloadNumChangeMessage(int num)
    {
        messageName = "DOWNLOAD_NUM_CHANGE";
        this.num = num;
    }
}
#endregion 下载相关

/// <summary>
/// Internal, so only code in this assembly can create it; it carries no data.
/// </summary>
internal class LiveMatchAndShowUnSelectMessage : AbstractMessage
{
    public LiveMatchAndShowUnSelectMessage()
    {
        messageName = "LIVE_MATCH_AND_SHOW_UNSELECT";
    }
}

internal class DownloadCompleteMessage : AbstractMessage
{
    public FileDownloadTask task;
    public DownloadCompleteMessage(FileDownloadTask task)
    {
        messageName = "DOWNLOAD_COMPLETE";
        this.task = task;
    }
}

public class ToMyDownloadMessage : AbstractMessage
{
    public ToMyDownloadMessage()
    {
        messageName = "TO_MY_DOWNLOAD";
    }
}

/// <summary>
/// Sent by EventSystemCloudInteractive after it switches to the app store page.
/// </summary>
public class AppStoreMessage : AbstractMessage
{
    public AppStoreMessage()
    {
        messageName = "FROM_SCHOOL_TO_APPSTORE_MESSAGE";
    }
}

public class DRMBroadCastMessage : AbstractMessage
{
    public int Value;
    public DRMBroadCastMessage(int value)
    {
        messageName = "DRM_BROADCAST_MESSAGE";
        Value = value;
    }
}
