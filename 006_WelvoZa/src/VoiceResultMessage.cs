/// <summary>
/// 语音识别结果: isOver marks the last part of an utterance, result the recognized text.
/// </summary>
public class VoiceResultMessage : AbstractMessage
{
    public bool isSuccess;
    public bool isOver;
    public string result;
    public string message;

    public VoiceResultMessage(bool isSuccess, bool isOver, string result, string message)
    {
        messageName = "ON_GET_VOICE_RESULT";
        this.isSuccess = isSuccess;
        this.isOver = isOver;
        this.result = result;
        this.message = message;
    }
}
