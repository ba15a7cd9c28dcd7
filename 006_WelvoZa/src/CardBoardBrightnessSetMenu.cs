/*
 * Shows the system brightness on a slider. Init reads it once from the platform router, and
 * SetProgress keeps the stored value and the slider position in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardboardBrightnessSetMenu : BaseMenu
{
    public Button AddButton;
    public Button ReduceButton;
    public SliderTimeMove progress;
    private float brightness;
    public override void Init()
    {
        brightness = MGVRRouter.GetSystemBrightness();
        SetProgress(brightness);
    }
    public override void Release()
    {

    }

    public void SetProgress(float value)
    {
        brightness = value;
        progress.value = value;
    }
}
