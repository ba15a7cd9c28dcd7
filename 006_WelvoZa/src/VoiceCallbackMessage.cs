using IxvoRa.Class;

/// <summary>
/// 系统音量变化: volume 为原生传回的音量 (Android 传当前音量与最大音量之比)
/// </summary>
public class VoiceCallbackMessage : AbstractNotificationMessage
{
    public float volume;

    public VoiceCallbackMessage(float volume)
    {
        this.messageName = "Voice_Change_Message";
        this.volume = volume;
    }
}
