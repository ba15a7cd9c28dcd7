/*
 * Marquee cell for vertical paging where only the front cell is visible. Side positions and moves
 * to the side hide the cell, moves to the front show it, and disappearing from either side
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class VerticalMarqueeCellBase : MarqueeCellBase
{
    /// <summary>
    /// Front position, zero as initialized; DisplayFront snaps the cell back to it.
    /// </summary>
    private Vector3 vertical_front_position = Vector3.zero;

    public override void DisplayLeft()
    {
        gameObject.SetActive(false);
    }

    public override void DisplayRight()
    {
        gameObject.SetActive(false);
    }

    public override void DisplayFront()
    {
        gameObject.SetActive(true);
        transform.localPosition = vertical_front_position;
    }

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
    }

    public override void MarqueeFrontToRight()
    {
        gameObject.SetActive(false);
    }

    public override void MarqueeLeftToFront()
    {
        gameObject.SetActive(true);
    }

    public override void MarqueeRightToFront()
    {
        gameObject.SetActive(true);
    }
}
