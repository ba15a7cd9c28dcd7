/*
 * An option holding a Vector3. Selecting it disables its button so the current choice cannot be
 * clicked again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenSetItem : SelectItem<Vector3>
{
    public Button button;

    public override void SetSelectState(bool isSelect)
    {
        base.SetSelectState(isSelect);
        button.interactable = !isSelect;
    }
}
