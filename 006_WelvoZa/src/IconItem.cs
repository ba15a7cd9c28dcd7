/*
 * Overrides BaseSelect's Select and UnSelect to swap the icon sprite and the name color between
 * two looks. A missing sprite leaves the current one in place, and with IsChangeFont false the
 * name keeps its color. Both colors default to white, so the name changes visibly only once they
 * are set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图标按钮(点赞、收藏、锁定等): 选中与未选中各一张图标；IsChangeFont 为 true 时名称颜色也随之改变
/// </summary>
public class IconItem : BaseSelect
{
    public Image Icon;
    public Sprite SelectSprite;
    public Sprite UnSelectSprite;

    public Text Name;
    public Color SelectColor = Color.white;
    public Color UnSelectColor = Color.white;

    public Button button;

    public bool IsChangeFont = true;

    protected override void Select()
    {
        if (Icon != null && SelectSprite != null)
        {
            Icon.sprite = SelectSprite;
        }

        if (IsChangeFont && Name != null)
        {
            Name.color = SelectColor;
        }
    }

    protected override void UnSelect()
    {
        if (Icon != null && UnSelectSprite != null)
        {
            Icon.sprite = UnSelectSprite;
        }

        if (IsChangeFont && Name != null)
        {
            Name.color = UnSelectColor;
        }
    }
}
