/*
 * Vertical variant of the marquee group that pages with up and down buttons, the slider or the
 * arrow keys. The previous, next and current cells are each parented under this group at the
 * origin, with no rotation and unit scale. Paging stops at either end instead of wrapping, and
 * setting the current cell reports its index and the total count.
 */
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class VerticalMarqueeGroup : MarqueeGroup
{
    public Button pageUpButton;
    public Button pageDownButton;

    public override void ReloadMarquee( int currentCellNum = 0)
    {
        base.ReloadMarquee(currentCellNum);
        // Listeners are cleared before adding, so reloading doesn't bind the buttons twice.
        pageUpButton.onClick.RemoveAllListeners();
        pageDownButton.onClick.RemoveAllListeners();
        pageUpButton.onClick.AddListener(TurnPrevious);
        pageDownButton.onClick.AddListener(TurnNext);
    }

    protected override void SetPrevious(MarqueeCellBase marqueeItem)
    {
        // Asks Unity to free assets that nothing references any more, each time a cell is set.
        Resources.UnloadUnusedAssets();
        prevMarquee = marqueeItem;
        // Null is allowed for a missing neighbour at either end and is stored as is.
        if (prevMarquee == null)
        {
            return;
        }
        prevMarquee.transform.SetParent(transform);
        prevMarquee.transform.localPosition = Vector3.zero;
        prevMarquee.transform.localRotation = Quaternion.identity;
        prevMarquee.transform.localScale = new Vector3(1, 1, 1);
    }
    protected override void SetNext(MarqueeCellBase marqueeItem)
    {
        Resources.UnloadUnusedAssets();
        nextMarquee = marqueeItem;
        if (nextMarquee == null)
        {
            return;
        }
        nextMarquee.transform.SetParent(transform);
        nextMarquee.transform.localPosition = Vector3.zero;
        nextMarquee.transform.localRotation = Quaternion.identity;
        nextMarquee.transform.localScale = new Vector3(1, 1, 1);
    }
    protected override void SetCurrent(MarqueeCellBase marqueeItem)
    {
        Resources.UnloadUnusedAssets();
        currentMarquee = marqueeItem;
        if (currentMarquee == null)
        {
            return;
        }
        currentMarquee.transform.SetParent(transform);
        currentMarquee.transform.localPosition = Vector3.zero;
        currentMarquee.transform.localRotation = Quaternion.identity;
        currentMarquee.transform.localScale = new Vector3(1, 1, 1);
        PageNumAction?.Invoke(currentIndex, marqueeTotalCount);
    }

    public override void CheckSliderDirection()
    {
        // Both checks run in the same call, so up and down in one frame page back and then
        // forward.
        if (Singleton<SDKEnvironment>.Instance.GetInputEnvironment().IsSliderUp() || Input.GetKeyDown(KeyCode.UpArrow))
        {
            TurnPrevious();
        }

        if (Singleton<SDKEnvironment>.Instance.GetInputEnvironment().IsSliderDown() || Input.GetKeyDown(KeyCode.DownArrow))
        {
            TurnNext();
        }
    }
    public override void TurnNext()
    {
        // No wrap at the end: with 5 cells, index 4 is the last, so this returns.
        if (currentIndex == marqueeTotalCount - 1)
        {
            return;
        }

        base.TurnNext();
    }
    public override void TurnPrevious()
    {
        // No wrap at the start.
        if (currentIndex == 0)
        {
            return;
        }
        base.TurnPrevious();
    }
}
