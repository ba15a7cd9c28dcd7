using UnityEngine.UI;

/// <summary>
/// 文字业务：给界面计算文字显示宽度，由 BusinessManager 登记为 BusinessName.TextBusiness。
/// </summary>
public class TextBussiness : BusinessBase
{
    /// <summary>
    /// 计算字符串在该 Text 字体下的显示长度（交给 CommonUtils 计算）
    /// </summary>
    public int CalculateLengthOfText(string message, Text tex)
    {
        return CommonUtils.CalculateLengthOfText(message, tex);
    }
}
