/*
 * A list option holding a value of type T. It shows selection by swapping the image sprite and the
 * label color, and either of these may be left unassigned. SetSelectState goes through
 * BaseSelect's ChangeSelectState and is virtual so subclasses can add to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectItem<T> : BaseSelect
{
    public Image image;
    public Text Name;
    public Sprite SelectSprite;
    public Sprite NormalSprite;
    public Color SelectColor;
    public Color NormalColor;
    public T Value { get; set; }

    protected override void Select()
    {
        if (image != null)
            image.sprite = SelectSprite;
        if (Name != null)
            Name.color = SelectColor;
    }

    protected override void UnSelect()
    {
        if (image != null)
            image.sprite = NormalSprite;
        if (Name != null)
            Name.color = NormalColor;
    }

    public virtual void SetSelectState(bool isSelect)
    {
        ChangeSelectState(isSelect);
    }

}
