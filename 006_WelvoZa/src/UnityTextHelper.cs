/*
 * Static helpers for fitting strings into UI Text. Widths come from the text's layout generator
 * with its own settings, so they follow the current font and size, and the ellipsis search reuses
 * that measure. The phone and length helpers work on characters only. The height check is a
 * coroutine that waits one frame for layout.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text 显示辅助: 量文字宽度、超长加省略号、手机号打码、按行数调整文字区域
/// </summary>
public static class UnityTextHelper
{
    private const string Ellipsis = "...";

    /// <summary>
    /// 文字 message 用 tex 的字体与字号显示时的宽度(像素)
    /// </summary>
    public static int CalculateLengthOfText(this Text tex, string message)
    {
        return CommonUtils.CalculateLengthOfText(message, tex);
    }

    /// <summary>
    /// content 在 text 的宽度内放不下时，截短并在末尾加 "..."
    /// </summary>
    public static string GetTextWithEllipsis(this Text text, string content)
    {
        if (string.IsNullOrEmpty(content) || text == null || text.rectTransform == null)
        {
            return content;
        }

        float maxWidth = text.rectTransform.rect.width;
        // The width is compared against the rect width, so a zero-width rect forces truncation
        // down to bare dots.
        if (GetTextWidth(text, content) <= maxWidth)
        {
            return content;
        }

        // Drops one character at a time from the end until the text plus dots fits; for long
        // strings this can measure up to Length times.
        for (int length = content.Length - 1; length > 0; length--)
        {
            string shortened = content.Substring(0, length) + Ellipsis;
            if (GetTextWidth(text, shortened) <= maxWidth)
            {
                return shortened;
            }
        }

        // Reached when even one character plus dots is too wide.
        return Ellipsis;
    }

    /// <summary>
    /// 显示 content，放不下时以 "..." 结尾
    /// </summary>
    public static void SetTextWithEllipsis(Text text, string content)
    {
        text.text = GetTextWithEllipsis(text, content);
    }

    /// <summary>
    /// 手机号中间四位打码: 13812345678 -> 138****5678；不足 11 位的原样返回，null 返回空串
    /// </summary>
    public static string SetMobile(string mobile)
    {
        if (string.IsNullOrEmpty(mobile))
        {
            return string.Empty;
        }

        if (mobile.Length < 11)
        {
            return mobile;
        }

        // Keeps characters 0–2 and everything from index 7 on, so a 12-character input keeps its
        // last five.
        return mobile.Substring(0, 3) + "****" + mobile.Substring(7);
    }

    /// <summary>
    /// 超过 maxLength 个字时截短为 maxLength 个字并接上 suffix
    /// </summary>
    public static string StringLengthLimit(string str, int maxLength, string suffix)
    {
        if (string.IsNullOrEmpty(str) || str.Length <= maxLength)
        {
            return str;
        }

        // Example: "abcdef" with 4 and "..." gives "abcd..."; the suffix is not counted in
        // maxLength.
        return str.Substring(0, maxLength) + suffix;
    }

    /// <summary>
    /// 显示 content，等一帧布局后量文字高度: 高于 singleLineHeight 即为多行，此时文字区域改为 multiLineSize。
    /// 结果(是否多行)交给 onLineChecked。用 StartCoroutine 运行
    /// </summary>
    public static IEnumerator SetTextHeightControl(Text text, string content, int singleLineHeight, Vector2 multiLineSize, Action<bool> onLineChecked)
    {
        text.text = content;
        // preferredHeight is read after one frame so the new text has been laid out.
        yield return null;

        if (text == null)
        {
            yield break;
        }

        bool isMultiLine = text.preferredHeight > singleLineHeight;
        if (isMultiLine && text.rectTransform != null)
        {
            text.rectTransform.sizeDelta = multiLineSize;
        }

        onLineChecked?.Invoke(isMultiLine);
    }

    private static float GetTextWidth(Text text, string content)
    {
        return text.cachedTextGeneratorForLayout.GetPreferredWidth(content, text.GetGenerationSettings(Vector2.zero));
    }
}
