/*
 * Selectable control button that shows its selection state by switching its background image
 * between two configured colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlButtonItem : BaseSelect
{
    public Image Bg;

    public Button button;

    public Color SelectColor;
    public Color UnSelectColor;

    protected override void Select()
    {
        Bg.color = SelectColor;
    }

    protected override void UnSelect()
    {
        Bg.color = UnSelectColor;
    }
}
