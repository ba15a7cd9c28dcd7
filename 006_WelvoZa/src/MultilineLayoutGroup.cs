/*
 * Lays out a list of text tags as cloned prefab items across up to maxLine rows, and each row gets
 * its own parent from transforms. Both public overloads wrap their callbacks into one setter
 * lambda and pass it to the private core. The core clears old items and reads the container width.
 * It then walks the strings, adding each measured width to the current row until one no longer
 * fits, and moves on to the next row. Widths come from summed glyph advances, and the running
 * totals are fields that Clear resets. Strings left over after maxLine rows are not created.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MultilineLayoutGroup : MonoBehaviour
{
 /// <summary>
    /// 最大是多少行
    /// </summary>
    public int maxLine = 2;

    /// <summary>
    /// Row parents: row i is placed under transforms[i], so the array needs an entry for every row
    /// that gets filled.
    /// </summary>
    [Header("--基本参数--")]
    /// <summary>
    /// 距离左右两边距
    /// </summary>
    public float xLerp;
    /// <summary>
    /// 父物体
    /// </summary>
    public Transform[] transforms;
    /// <summary>
    /// 每个item之间的距离
    /// </summary>
    public float itemLerp;
    /// <summary>
    /// 当前这行的总长度
    /// </summary>
    private float rowLength;

    /// <summary>
    /// 全部行总长度
    /// </summary>
    private float allLength;
    /// <summary>
    /// 克隆物体
    /// </summary>
    public GameObject itemPrefab;
    /// <summary>
    /// 容器总长度
    /// </summary>
    private float length;
    /// <summary>
    /// 记录数量
    /// </summary>
    private int count;
    /// <summary>
    /// 创建的所有Item
    /// </summary>
    public List<BaseTextItem> TextItems;

    /// <summary>
    /// 这个字体信息
    /// </summary>
    Text tex;
    /// <summary>
    /// 产生文本
    /// </summary>
    /// <param name="field">文本列表</param>
    /// <param name="clickAction">点击回调</param>
    /// <param name="deleteaction">删除回调</param>
    public void InitMultilineLayoutGroup(List<string> field,Action<string> clickAction, Action<string> deleteaction)
    {
        InitMultilineLayoutGroup(field, (item, str) => item.SetDate(str, clickAction, deleteaction));
    }

    /// <summary>
    /// Same layout for items whose click also hands on the page and page size to search.
    /// </summary>
    public void InitMultilineLayoutGroup(List<string> field, Action<string, string, int> clickAction, Action<string, string> deleteaction = null)
    {
        InitMultilineLayoutGroup(field, (item, str) => item.SetDate(str, clickAction, deleteaction));
    }

    private void InitMultilineLayoutGroup(List<string> field, Action<BaseTextItem, string> setDate)
    {
        Clear();
        // Container width, which each row's accumulated length must stay below.
        length = GetComponent<RectTransform>().sizeDelta.x;
        BaseTextItem baseTextItem = itemPrefab.GetComponent<BaseTextItem>();

        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());

        if (allLength > length*maxLine)
        {
            return;
        }

        // Each outer pass fills one row, resuming at count, the index of the first string that did
        // not fit on the previous row.
        for (int i = 0; i < maxLine; i++)
        {
            for (int j = count; j < field.Count; j++)
            {
                // A string longer than seven characters is measured as its first eight plus "...",
                // so "abcdefghij" is measured as "abcdefgh...". Each item costs xLerp + text width
                // + 2 * itemLerp. With xLerp 10, itemLerp 5 and 100-wide text that is 120, so a
                // 600-wide row takes four items; the fifth brings the total to 600 and fails the
                // strict check.
                rowLength += xLerp + CalculateLengthOfText(field[j].Length > 7 ? field[j].Substring(0, 8)+"..." : field[j], baseTextItem.textFild) + itemLerp * 2;
                allLength += xLerp + CalculateLengthOfText(field[j].Length > 7 ? field[j].Substring(0, 8) + "..." : field[j], baseTextItem.textFild) + itemLerp * 2;
                if (rowLength < length)
                {
                    Clone(i, field[j], setDate);
                    if (j == field.Count-1)
                    {
                        //最后一个数据信息
                        return ;
                    }
                }
                else
                {
                    // The string that overflowed is not placed on this row; the next row starts
                    // from it with a zero length.
                    count = j;
                    rowLength = 0;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 需要清空
    /// </summary>
    public void Clear()
    {
        rowLength = 0;
        allLength = 0;
        count = 0;
        foreach (BaseTextItem item in TextItems)
        {
            // DestroyImmediate removes the old items at once, before the new layout clones
            // replacements.
            DestroyImmediate(item.gameObject);         
        }
        TextItems.Clear();
    }
    public void DeleteItem()
    {
        
    }
    public void AddItem()
    {
       
    }
    int CalculateLengthOfText(string message, Text tex)
    {
        int totalLength = 0;
        Font myFont = tex.font;
        // Glyphs must be requested into the font texture at this size and style before
        // GetCharacterInfo can return their metrics.
        myFont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        char[] arr = message.ToCharArray();

        foreach (char c in arr)
        {
            myFont.GetCharacterInfo(c, out characterInfo, tex.fontSize);
            // Width is the sum of each character's advance, in whole units.
            totalLength += characterInfo.advance;
        }
        return totalLength;
    }

    void Clone(int num,string str, Action<BaseTextItem, string> setDate)
    {
        GameObject temp = Instantiate(itemPrefab);
        BaseTextItem tempConpment = temp.GetComponent<BaseTextItem>();
        // The caller's setter fills in the item's text and callbacks before that text is measured.
        setDate(tempConpment, str);
        //获取占用长度
        float value = CalculateLengthOfText(tempConpment.textFild.text, tempConpment.textFild);
        temp.transform.parent = transforms[num];
        tempConpment.transform.localPosition = Vector3.zero;
        tempConpment.transform.localScale = Vector3.one;
        // Item width becomes the measured text advance minus the text field's own sizeDelta width;
        // the height is kept.
        temp.GetComponent<RectTransform>().sizeDelta = new Vector2(value - tempConpment.textFild.GetComponent<RectTransform>().sizeDelta.x, temp.GetComponent<RectTransform>().sizeDelta.y);

        TextItems.Add(tempConpment);
    }
}
