/*
 * A main-visual group title whose background width follows its text. SetData sets the text,
 * measures its rendered length and sizes the background to that width with a fixed height of 12.
 */
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;

public class MainVisualTitle : BaseView
{
    public const string Prefb = "Widget/MainVisualTitle";

    public Image background;
    public Text name;

    public override void OnCreate()
    {
    }

    public void SetData(string name)
    {
        this.name.text = name;
        float width= CommonUtils.CalculateLengthOfText(this.name.text, this.name);
        background.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 12);
    }
}
