/*
 * Vertical variant of the multi-item marquee cell: only the front cell is active and placed at the
 * local origin, while cells moved to either side are deactivated. The user-visible hint is kept in
 * step with activation. Cells that disappear off either side are destroyed rather than kept.
 */
using DG.Tweening;
using UnityEngine;

public abstract partial class VerticalMarqueeCellBase<T,D>:MultiItemMarqueeCell<T,D> where T : IExposableItem where D:WelvoZa.IExposable
{

    /// <summary>
    /// The position front cells snap to; nothing in this class changes it.
    /// </summary>
    private Vector3 vertical_front_position = Vector3.zero;

    public override void DisplayLeft()
    {
        gameObject.SetActive(false);
        SetUserVisibleHint(false);
    }

    public override void DisplayRight()
    {
        gameObject.SetActive(false);
        SetUserVisibleHint(false);
    }

    public override void DisplayFront()
    {
        gameObject.SetActive(true);
        transform.localPosition = vertical_front_position;
        SetUserVisibleHint(true);
    }


    /// <summary>
    /// Destroys the whole cell object; nothing here pools or reuses it.
    /// </summary>
    public override void DisappearLeft()
    {
        Destroy(gameObject);
    }

    public override void DisappearRight()
    {
        Destroy(gameObject);
    }

    public override void MarqueeFrontToLeft()
    {
        gameObject.SetActive(false);
        SetUserVisibleHint(false);
    }

    public override void MarqueeFrontToRight()
    {
        gameObject.SetActive(false);
        SetUserVisibleHint(false);
    }

    public override void MarqueeLeftToFront()
    {
        gameObject.SetActive(true);
        SetUserVisibleHint(true);
    }

    public override void MarqueeRightToFront()
    {
        gameObject.SetActive(true);
        SetUserVisibleHint(true);
    }
}
