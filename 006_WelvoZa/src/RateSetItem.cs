/*
 * An option holding a ResolutionType. Selecting it disables its button so the current choice
 * cannot be clicked again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateSetItem : SelectItem<ResolutionType>
{
    public Button button;
    public override void SetSelectState(bool isSelect)
    {
        base.SetSelectState(isSelect);
        button.interactable = !isSelect;
    }
}
