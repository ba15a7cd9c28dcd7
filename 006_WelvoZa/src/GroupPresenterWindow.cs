/*
 * Builds this window's UI from a GroupModel. ShowGroup collects the current children through
 * Helper.RemoveChildren, creates one instance per component through CompBuilder, which is handed
 * that list, and passes the leftovers to Helper.UIDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

using WelvoZa;

public class GroupPresenterWindow : WindowBase
{
    /// <summary>
    /// Destroying the window destroys its whole GameObject.
    /// </summary>
    public override void OnWindowDestory()
    {
        Destroy( gameObject);
    }

    public override void OnWindowResume()
    {
    }

    /// <summary>
    /// present components of a group on this UI gameobject.
    /// </summary>
    /// <param name="group"></param>
    public void ShowGroup(GroupModel group)
    {
        var recycled = Helper.RemoveChildren(transform);

        if (group == null || group.components == null)
            return;

        foreach(var comp in group.components)
        {
            PresentComp(comp, recycled);
        }

        Helper.UIDestroy( recycled);
    }

    protected override void OnWindowHide()
    {
    }

    protected override void OnWindowShow()
    {
    }

    protected void PresentComp(ComponentModel comp, List<Transform> recycled)
    {
        // Every component is built under this transform as a COMMON window type.
        CompBuilder.CreateCompInst(comp, transform, WindowType.COMMON, recycled);
    }
}
