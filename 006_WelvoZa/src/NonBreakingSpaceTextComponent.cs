/*
 * Each time the sibling Text's vertices are dirtied, replaces its ordinary spaces with
 * non-breaking spaces, so line wrapping never splits the text at a space.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonBreakingSpaceTextComponent : MonoBehaviour
{
    public static readonly string no_breaking_space = "\u00A0";

    protected Text text;

    void Awake()
    {
        text = this.GetComponent<Text>();
        text.RegisterDirtyVerticesCallback(OnTextChange);
    }

    public void OnTextChange()
    {

        if (text.text.Contains(" "))
        {
            text.text = text.text.Replace(" ", no_breaking_space);
        }
    }
}
