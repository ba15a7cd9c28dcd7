/// <summary>
/// Holds one subtitle track's index and language, with a display name filled in from the language
/// when it is empty or "und".
/// </summary>
public class MGSubtitleTrack
{
    ///<summary>字幕轨道索引</summary>
    public int trackIndex;

    ///<summary>字幕语言<summary>
    public string language;

    ///<summary>字幕显示名称的辅助变量<summary>
    private string _name;

    ///<summary>字幕显示名称<summary>
    public string name
    {
        get
        {
            // The derived name is cached in _name, so the lookup runs again only if its result is
            // still empty or "und".
            if (_name == "und" || string.IsNullOrEmpty(_name))
            {
                _name = UniVRenderUntils.GetNameFromKey(language);
                if (_name == null)
                {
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
}
