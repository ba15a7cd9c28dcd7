/*
 * Selectable item for a range of episodes that labels itself Start-End from its data (1 and 20
 * give "1-20") and disables its button while selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class DramaGroupItem : SelectItem<DramaGroupData> 
{
    public Button button;

    public DramaGroupItem():base()
    {
        Value = new DramaGroupData();
    }

    public void ShowName()
    {
        Name.text = $"{Value.Start}-{Value.End}";
    }

    public void Reset()
    {
        Name.text =string.Empty;
    }

    public override void SetSelectState(bool isSelect)
    {
        base.SetSelectState(isSelect);
        button.interactable = !isSelect;
    }
}
