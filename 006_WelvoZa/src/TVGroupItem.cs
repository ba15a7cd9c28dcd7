/*
 * Tab button that shows its category's station name on both the normal and the chosen label, after
 * the base class stores the data.
 */
using UnityEngine;
using UnityEngine.UI;
public class TVGroupItem : UI_GroupButtonItem<TVData>
{
    public Text lable, chooseLable;
    public override void SetData(TVData data)
    {
        base.SetData(data);
        lable.text = data.tVStationLiveData.name;
        chooseLable.text = data.tVStationLiveData.name;
    }
}
