/*
 * Wraps the native camera or album result as a notification that listeners pick out by its message
 * name.
 */
using IxvoRa.Class;

/// <summary>
/// 原生拍照/相册的结果: imgData 为原生传回的图片数据
/// </summary>
public class CameraCallbackMessage : AbstractNotificationMessage
{
    public string imgData;

    public CameraCallbackMessage(string imgData)
    {
        this.messageName = "camera_callback_result";
        this.imgData = imgData;
    }
}
