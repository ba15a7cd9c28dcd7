/*
 * Widens a background rect to fit the text it holds. On enable it adds up the font advance of each
 * character at the Text's size and style, adds textPadding, and writes the sum as the background's
 * width. The height is left as it is.
 */
using UnityEngine;
using UnityEngine.UI;

// 自动调整包含文字内容的背景长度
public class AutoResizeTextBG : MonoBehaviour
{
    public Text targetText;

    public RectTransform textBg;

    public int textPadding = 20;

    void OnEnable()
    {
        ResizeBG();
    }

    void ResizeBG()
    {
        int calculatedLength = CalculateLengthOfText(targetText.text, targetText);

        Vector2 newSizeDelta = textBg.sizeDelta;

        newSizeDelta.x = calculatedLength + textPadding;

        textBg.sizeDelta = newSizeDelta;
    }

    public int CalculateLengthOfText(string message, Text tex)
    {
        int totalLength = 0;

        Font myFont = tex.font;
        // The glyphs are requested into the font texture first, so GetCharacterInfo has data for
        // each character.
        myFont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);

        CharacterInfo characterInfo = new CharacterInfo();

        char[] arr = message.ToCharArray();

        foreach (char c in arr)
        {
            myFont.GetCharacterInfo(c, out characterInfo, tex.fontSize);
            totalLength += characterInfo.advance;
        }

        return totalLength;
    }
}
