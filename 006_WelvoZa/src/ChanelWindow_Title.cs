/*
 * ChanelWindowTitle holds a group's name and details; ChanelWindow_Title's SetData copies them
 * into its two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChanelWindowTitle
{
    public string GroupName;
    public string GroupDetails;
}

public class ChanelWindow_Title : ItemBase<ChanelWindowTitle>
{
    public Text Title;
    public Text Description;
    public override void SetData(ChanelWindowTitle data)
    {
        Title.text = data.GroupName;
        Description.text = data.GroupDetails;
    }
}
