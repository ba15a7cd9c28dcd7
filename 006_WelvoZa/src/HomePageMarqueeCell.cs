/*
 * Home-page marquee cell that binds a page model to its group view and fades itself according to
 * its marquee position. SetData starts a coroutine that waits GetAnimationTime seconds, then
 * passes the page's first group to groupCompView along with whether this cell is in front. The
 * databinding flag stays set until the coroutine ends, and if the cell is re-enabled while it is
 * set, OnEnable starts the binding again. The front position is opaque and switches the group view
 * to its main state; the side positions use unfocusAlpha and the non-main state.
 */
using IxvoRa.Class;
using UnityEngine;
using WelvoZa;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Newtonsoft.Json;
using LitJson;

public class HomePageMarqueeCell : MultiItemMarqueeCell<CommonMarqueeItem,ContentData>
{
    public Transform CompParent;
    public GroupCompView groupCompView;
    private PageModel pageData;

    private bool databinding;

    public void SetData(PageModel data)
    {
        pageData = data;
        databinding = true;
        StaticCoroutine.StartCoroutine(SetDataCoroutine(data));
    }

    private System.Collections.IEnumerator SetDataCoroutine(PageModel data)
    {
        databinding = true;
        yield return new WaitForSeconds(GetAnimationTime());
        // Unity's overloaded equality makes this false once the cell is destroyed, so a cell
        // destroyed during the wait skips binding.
        if (this != null)
        {
            if (data.groups != null && data.groups.Count > 0)
            {
                LorroLin.MGPLogger.LogInfo("HomePageMarqueeCell SetData ");
                // Only the first group is shown; any further groups in the list are not used.
                GroupModel groupModel = data.groups[0];
                groupCompView.SetData(groupModel, IsInFront());
            }
            else
            {
                LorroLin.MGPLogger.LogError("HomePageMarqueeCell SetData empty!");
            }
        }

        databinding = false;
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        if(databinding && pageData!=null)
            SetData(pageData);
    }
    
    private void OnDestroy()
    {
        databinding = false;
        pageData = null;
    }
    
    /// <summary>
    /// Runs the left-slide handling right after the base placement, so alpha and group view state
    /// match the left position.
    /// </summary>
    public override void DisplayLeft()
    {
        LorroLin.MGPLogger.LogInfo("HomePageMarqueeCell DisplayLeft");
        base.DisplayLeft();
        OnSlidedToLeft();
    }

    public override void DisplayRight()
    {
        LorroLin.MGPLogger.LogInfo("HomePageMarqueeCell DisplayRight");
        base.DisplayRight();
        OnSlidedToRight();
    }

    /// <summary>
    /// Alpha of the page while it sits beside the front page; the front page is opaque.
    /// </summary>
    private float unfocusAlpha = 1f;

    /// <summary>
    /// Takes effect at once: a front cell stays at 1, while a side cell takes the new value, e.g.
    /// 0.5.
    /// </summary>
    public void SetUnfocusAlpha(float alpha)
    {
        unfocusAlpha = alpha;
        SetAlpha(IsInFront() ? 1f : unfocusAlpha);
    }

    /// <summary>
    /// Adds a CanvasGroup on first use so the alpha applies to the whole cell hierarchy.
    /// </summary>
    private void SetAlpha(float alpha)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }

        canvasGroup.alpha = alpha;
    }

    protected override void OnSlidedToFront()
    {
        LorroLin.MGPLogger.LogInfo("HomePageMarqueeCell OnSlidedToFront");
        SetAlpha(1f);
        if (groupCompView != null)
        {
            groupCompView.SetCurrentStateView(GroupCompView.State.MAIN_VISUAL);
        }
    }

    protected override void OnSlidedToLeft()
    {
        LorroLin.MGPLogger.LogInfo("HomePageMarqueeCell OnSlidedToLeft");
        SetAlpha(unfocusAlpha);
        if (groupCompView != null)
        {
            groupCompView.SetCurrentStateView(GroupCompView.State.NON_MAIN_VISUAL);
        }
    }

    protected override void OnSlidedToRight()
    {
        LorroLin.MGPLogger.LogInfo("HomePageMarqueeCell OnSlidedToRight");
        SetAlpha(unfocusAlpha);
        if (groupCompView != null)
        {
            groupCompView.SetCurrentStateView(GroupCompView.State.NON_MAIN_VISUAL);
        }
    }
}
