/*
 * Fills one Text from a list of strings, joined with slashes when there are several items or
 * ending in a space when there is one, and resizes the Text to the number of lines the result
 * needs. Line counts come from measuring a copy in which punctuation and spaces are replaced by
 * full-width CJK characters, so each counts as a full glyph. SetTitleData can also place a tip
 * image after the text and shortens the title with an ellipsis so the text and tip fit within two
 * lines.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class InfoTextItem : MonoBehaviour
{
    public Text infoText;
    public RawImage tip;

    /// <summary>
    /// Target tip size, taken as twice the template rect's size; refreshed on enable and before a
    /// tip is placed.
    /// </summary>
    private Vector2 tipSize;
    //动态计算tip尺寸的模板
    public RectTransform tempTipRectTransform;

    private void OnEnable()
    {
        if (tempTipRectTransform != null)
        {

            tipSize = new Vector2(tempTipRectTransform.rect.size.x * 2f, tempTipRectTransform.rect.size.y * 2f);
        }
    }

    // Use this for initialization
    void Start()
	{

	}

    public void SetDetailData(List<string> paramList, float lineSpace)
    {
        string text = "";
        if (paramList != null)
        {
            foreach (var paramItem in paramList)
            {
                if (paramItem != "")
                {
                    if (paramList.Count > 1)
                    {
                        // A trailing character with code 160 (non-breaking space) is dropped from
                        // each item before ASCII spaces become ideographic spaces (U+3000).
                        if (System.Convert.ToInt32(paramItem[paramItem.Length - 1]) == 160)
                        {
                            text = text + paramItem.Remove(paramItem.Length - 1).Replace(" ", "\u3000") + "/";
                        }
                        else
                        {
                            text = text + paramItem.Replace(" ", "\u3000") + "/";
                        }
                    }
                    else
                    {
                        // A single item gets a trailing space instead of a slash, and the last
                        // character is removed below in either case; e.g. ["A","B"] gives "A/B"
                        // and ["A"] gives "A".
                        text = text + paramItem + " ";
                    }
                }
            }
            if (text != "" && text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
            }

        }
        else
        {
            // With a null list the text is emptied and hidden.
            text = "";
            infoText.gameObject.SetActive(false);
        }

        //匹配的字符里面添加了空格
        string str = Regex.Replace(text, @"[ _*×――(^)（^）$%~!@#$…&%￥—+=<>《》!！??？:：•`·、。，；,.;""‘’“”-]", "换");

        // Remaining spaces become commas before measuring, and the length is then compared with
        // the Text's rect width in the same pixel units.
        int lenth = infoText.CalculateLengthOfText(str.Replace(" ", ","));
        float width = infoText.GetComponent<RectTransform>().rect.size.x;
        // Line count is the number of whole widths plus one for any remainder; e.g. a length of
        // 1300 over a width of 500 gives 2, and the remainder of 300 makes it 3.
        int lineCount = (int)(lenth / width);

        float height = infoText.GetComponent<RectTransform>().rect.size.y;
        if (lenth % width != 0)
        {
            lineCount++;
        }

        // The current rect height is taken as one line's height; e.g. 30 per line with 3 lines and
        // spacing 10 gives 30 × 3 + 10 × 2 = 110.
        infoText.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height * lineCount + lineSpace * (lineCount - 1));

        infoText.text = text;
    }

    public void SetTitleData(List<string> paramList, string tip_code, float lineSpace, bool isShowTip = false)
    {
        string text = "";
        // Pixel gap kept between the end of the text and the tip image.
        int marginGap = 16;
        float width = infoText.GetComponent<RectTransform>().rect.size.x;
        float height = infoText.GetComponent<RectTransform>().rect.size.y;

        float tipWidth = 0;
        float tipHeight = 0;

        if (paramList != null)
        {
            foreach (var paramItem in paramList)
            {
                if (paramItem != "")
                {
                    if (paramList.Count > 1)
                    {
                        text = text + paramItem + "/";
                    }
                    else
                    {
                        text = text + paramItem + " ";
                    }
                }
                else
                {
                    text = text += "";
                }
            }

            text = text.Replace(" ", "\u3000");
            if (text.Length > 0)
            {
                // Drops the final slash or space added after the last item.
                text = text.Remove(text.Length - 1);
            }

            //这儿还有空格会影响数据长度  还是用 空格依次进行替换一边再计算 把原本的替换回来就可以了
            if (isShowTip)
            {
                // The tip is sized from the template first; GetTipTexture then hides it until a
                // texture arrives.
                tipSize = new Vector2(tempTipRectTransform.rect.size.x * 2f, tempTipRectTransform.rect.size.y * 2f);

                tip.GetComponent<RectTransform>().sizeDelta = tipSize;

                GetTipTexture(tip, tip_code); //获取到两个字的高度

                tipWidth = tip.GetComponent<RectTransform>().rect.size.x;
                tipHeight = tip.GetComponent<RectTransform>().rect.size.y;

                // Spaces become one CJK glyph and punctuation another, which gives a full-width
                // estimate of the title's length.
                string str1 = text.Replace(" ", "你");
                str1 = Regex.Replace(str1, @"[ _*×――(^)$%~!@#$…&%￥—+=<>《》!！??？:：•`·、。，；,.;""‘’“”-]", "换");
                int lenth = infoText.CalculateLengthOfText(str1);
                float weidth1 = infoText.GetComponent<RectTransform>().sizeDelta.x;

                // Longer than two widths: the text is cut where it reaches two widths of this
                // object minus the tip and gap, then ends in an ellipsis, and the tip is placed at
                // the right end.
                if (lenth > weidth1 * 2)
                {
                    int count1 = 0;
                    // e.g. a width of 500, a tip of 60 and a gap of 16 give a 924-pixel budget; if
                    // the 40th character reaches it, count1 is 39 and 36 characters plus "..."
                    // remain.
                    count1 = CalculateLengthOfText(text, infoText, 2 * GetComponent<RectTransform>().rect.size.x - tipWidth - marginGap);
                    if (count1 >= 3)
                    {
                        text = text.Substring(0, count1 - 3) + "...";
                    }
                    tip.GetComponent<RectTransform>().anchoredPosition = new Vector2(infoText.GetComponent<RectTransform>().rect.size.x - tipWidth, -tipHeight / 2);
                }
                else
                {
                    // Here the text fits within two widths, so line_count is 0 or 1.
                    int line_count = (int)(lenth / weidth1);//判断行数
                    Vector3[] corners = new Vector3[4];
                    infoText.GetComponent<RectTransform>().GetLocalCorners(corners);
                    if (line_count <= 0)
                    {
                        //前一行剩余的字符个数不够显示tip。需要空一格	
                        if (lenth - weidth1 * line_count + marginGap + tipWidth > weidth1)
                        {
                            tip.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, corners[0].y - infoText.GetComponent<RectTransform>().sizeDelta.y + tipHeight / 2);
                        }
                        else
                        {
                            tip.GetComponent<RectTransform>().anchoredPosition = new Vector2(lenth - weidth1 * line_count + marginGap, 0);
                        }
                    }
                    else //原先还在第n行
                    {
                        // On the second line, the tip goes after the text if it fits. Otherwise
                        // the text is cut as in the long case, but measured on the replaced copy
                        // with one character dropped for the ellipsis.
                        if (lenth - weidth1 * line_count + tipWidth <= weidth1)
                        {
                            tip.GetComponent<RectTransform>().anchoredPosition = new Vector2(lenth - weidth1 * line_count + marginGap, corners[0].y - infoText.GetComponent<RectTransform>().sizeDelta.y / 2 + tipHeight / 2 - lineSpace / 2);
                        }
                        else
                        {
                            int count1 = 0;
                            count1 = CalculateLengthOfText(str1, infoText, 2 * GetComponent<RectTransform>().rect.size.x - tipWidth - marginGap);
                            if (count1 >= 1)
                            {
                                text = text.Substring(0, count1 - 1) + "...";
                            }
                            tip.GetComponent<RectTransform>().anchoredPosition = new Vector2(infoText.GetComponent<RectTransform>().rect.size.x - tipWidth, -tipHeight / 2);
                        }
                    }

                }
            }
            else
            {
                // Without a tip, titles longer than two widths of this object are passed through
                // infoText.GetTextWithEllipsis.
                if (infoText.CalculateLengthOfText(text) > 2 * GetComponent<RectTransform>().rect.size.x)
                {
                    text = infoText.GetTextWithEllipsis(text);
                }
            }
        }
        else
        {
            text = "";
            infoText.gameObject.SetActive(false);
        }

        string str = text.Replace(" ", "你");
        str = Regex.Replace(str, @"[ _*×――(^)$%~!@#$…&%￥—+=<>《》!！??？:：•`·、。，；,.;""‘’“”-]", "换");
        int realLenth = infoText.CalculateLengthOfText(str);
        // The tip width and gap join the text length when counting lines (both are 0 without a
        // tip), but the remainder check uses the text length alone.
        int lineCount = (int)((realLenth + tipWidth + marginGap) / width);

        if (realLenth % width != 0)
        {
            lineCount++;
        }
        infoText.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height * lineCount + lineSpace * (lineCount - 1));

        infoText.text = text.Replace(" ", "\u3000");
    }

    private void GetTipTexture(RawImage tipImg, string tip_code)
    {
        // Hidden first, so no tip shows when the code has no match or no texture comes back; only
        // the callback makes it visible again.
        tipImg.gameObject.SetActive(false);
        if (tipImg != null)
        {
            print("标签：" + tip_code);
            // Needs a non-empty code that is present in SubscriptsList and has a non-empty
            // setA_url.
            if ((!string.IsNullOrEmpty(tip_code) && SubscriptsList.subscriptsList!=null && SubscriptsList.subscriptsList.ContainsKey(tip_code)) && (!string.IsNullOrEmpty(SubscriptsList.subscriptsList[tip_code].setA_url)))
            {
                RequestCenter.GetTexture(SubscriptsList.subscriptsList[tip_code].setA_url, (tipTexture) =>
                {
                    if (tipTexture != null)
                    {
                        tipImg.texture = tipTexture;
                        // Width keeps the texture's aspect ratio at the tipSize height; e.g. a
                        // 120×40 texture with tipSize.y 48 gives 144×48.
                        float scale = (float)tipTexture.width / tipTexture.height;
                        float newHeight = tipSize.y;
                        float newWidth = newHeight * scale;
                        tipImg.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, newHeight);
                        tipImg.gameObject.SetActive(true);
                    }
                }, null, true);
            }
        }
    }

    /// <summary>
    /// 截取指定长度的文本
    /// </summary>
    /// <param name="message">截取文本消息</param>
    /// <returns></returns>
    int CalculateLengthOfText(string message, Text tex, float length)
    {
        // Adds glyph advances at the Text's font size and style until the sum reaches length and
        // returns that character's index; returns 0 if the whole string stays below length.
        int totallength = 0;
        Font Myfont = tex.font;
        // Glyphs must be in the font texture before GetCharacterInfo can report their advance.
        Myfont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        char[] arrayChar = message.ToCharArray();
        int count = 0;
        for (int i = 0; i < arrayChar.Length; i++)
        {
            Myfont.GetCharacterInfo(arrayChar[i], out characterInfo, tex.fontSize);
            totallength += characterInfo.advance;
            if (totallength >= length)
            {
                count = i;
                break;
            }
        }
        return count;
    }
}
