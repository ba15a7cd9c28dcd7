/*
 * SetDownMenuItem replaces the group's buttons with the given array; Init must run afterwards to
 * wire the new buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownMenuGroup : UI_GroupBtnControl<DownMenuItem, PageID>
{
    public DownMenuItem[] launcherMenuItem;
    public DownMenuItem[] appMenuItem;

    public void SetDownMenuItem(DownMenuItem[] items)
    {
        groupBtns = items;
    }
}
