/// <summary>
/// Holds one audio track's index, language, channel count and sample rate, with a display name that
/// is derived from the language when it is unset or "und".
/// </summary>
public class MGAudioTrack
{
    ///<summary>音频轨道索引</summary>
    public int trackIndex;

    ///<summary>音频语言<summary>
    public string language;

    ///<summary>音轨显示名称的辅助变量<summary>
    private string _name;

    ///<summary>音轨显示名称<summary>
    public string name
    {
        get
        {
            if (_name == "und" || string.IsNullOrEmpty(_name))
            {
                _name = UniVRenderUntils.GetNameFromKey(language);
                if (_name == null)
                {
                    // The lookup returned null, so the language code is used with its hyphens
                    // removed: "en-US" becomes "enUS".
                    _name = language.Replace("-", "");
                }
            }
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    ///<summary>音频通道数<summary>
    public int channels;

    ///<summary>音频采样率<summary>
    public int sampleRate;
}
