/*
 * A delegate supplies the count and creates cells by index. The group keeps at most three cells
 * (previous, current and next) and parents each one under itself. ReloadMarquee builds this window
 * around a start index and places it without animation. TurnNext and TurnPrevious shift the window
 * by one: they slide the moving cells, destroy the cell that drops out and create the new
 * neighbour. SetMarqueeDelegate must be called before reloading or paging, and the page-change
 * actions fire after each reload or turn.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 轮播组: 通过 IMarqueeDelegate 取 Cell，同时只保留上一个、当前、下一个三个 Cell。
/// TurnNext/TurnPrevious 翻页，翻页时离开两侧的 Cell 被销毁，新的相邻 Cell 再由代理创建。
/// 默认横向轮播，左右滑动(或方向键)翻页；不循环，到两端为止。
/// </summary>
public class MarqueeGroup : MonoBehaviour
{
    /// <summary>
    /// Cell 预制体，代理用 GetPrefabInstance 创建 Cell
    /// </summary>
    public MarqueeCellBase marqueeCellPrefab;

    /// <summary>
    /// 记下的当前 Cell 下标，重新加载时可从这里继续
    /// </summary>
    public int cellNum;

    /// <summary>
    /// 当前 Cell 改变: (当前下标, Cell 总数)
    /// </summary>
    public Action<int, int> PageNumAction;

    /// <summary>
    /// 翻页或重新加载后: 当前下标
    /// </summary>
    public Action<int> PageNumeberChangeAction;

    /// <summary>
    /// 翻页或重新加载后: 当前下标
    /// </summary>
    public Action<int> Action;

    /// <summary>
    /// Index of the current cell, from 0 to marqueeTotalCount - 1 while cells exist; ClearMarquee
    /// resets it to 0.
    /// </summary>
    public int currentIndex;

    public int marqueeTotalCount;

    protected IMarqueeDelegate marqueeDelegate;

    /// <summary>
    /// Any of the three may be null: previous at index 0, next at the last index, and all three
    /// after ClearMarquee.
    /// </summary>
    protected MarqueeCellBase prevMarquee;
    protected MarqueeCellBase currentMarquee;
    protected MarqueeCellBase nextMarquee;

    public void SetMarqueeDelegate(IMarqueeDelegate marqueeDelegate)
    {
        this.marqueeDelegate = marqueeDelegate;
    }

    /// <summary>
    /// 清掉已有的 Cell，按代理给的总数重新创建，从 currentCellNum 开始显示
    /// </summary>
    public virtual void ReloadMarquee(int currentCellNum = 0)
    {
        // Clearing comes first, so a reload with no delegate still leaves the group empty.
        ClearMarquee();
        if (marqueeDelegate == null)
        {
            Debug.LogError("MarqueeGroup " + name + " has no marquee delegate");
            return;
        }

        marqueeTotalCount = marqueeDelegate.GetMarqueeListCount();
        // A negative count is normalised to 0, and PageNumAction reports (0, 0).
        // PageNumeberChangeAction and Action are not fired in this case.
        if (marqueeTotalCount <= 0)
        {
            marqueeTotalCount = 0;
            PageNumAction?.Invoke(0, 0);
            return;
        }

        // Example: a count of 5 with currentCellNum 7 clamps to index 4, which creates cells 3 and
        // 4 and no next cell. currentCellNum -2 gives index 0 and no previous cell.
        currentIndex = Mathf.Clamp(currentCellNum, 0, marqueeTotalCount - 1);
        cellNum = currentIndex;

        // The current cell is created first, so PageNumAction fires with the final index and
        // count. Neighbours outside the range come back null.
        SetCurrent(CreateCell(currentIndex));
        SetPrevious(CreateCell(currentIndex - 1));
        SetNext(CreateCell(currentIndex + 1));

        // Cells are placed only after all three exist; DisplayFront also triggers OnSlidedToFront
        // on the current cell.
        if (currentMarquee != null)
        {
            currentMarquee.DisplayFront();
        }
        if (prevMarquee != null)
        {
            prevMarquee.DisplayLeft();
        }
        if (nextMarquee != null)
        {
            nextMarquee.DisplayRight();
        }

        OnIndexChanged();
    }

    /// <summary>
    /// 销毁所有 Cell，Cell 总数归零；代理与 cellNum 保留
    /// </summary>
    public void ClearMarquee()
    {
        // DestroyCell kills tweens before calling Destroy, so no pending slide or exit callback
        // runs on a cleared cell.
        DestroyCell(prevMarquee);
        DestroyCell(currentMarquee);
        DestroyCell(nextMarquee);
        prevMarquee = null;
        currentMarquee = null;
        nextMarquee = null;
        currentIndex = 0;
        marqueeTotalCount = 0;
    }

    /// <summary>
    /// 没有当前 Cell (从未加载、已清空或总数为 0)
    /// </summary>
    public bool isEmpty()
    {
        return currentMarquee == null;
    }

    public MarqueeCellBase GetCurrentMarquee()
    {
        return currentMarquee;
    }

    public MarqueeCellBase GetNextMarquee()
    {
        return nextMarquee;
    }

    /// <summary>
    /// 用预制体创建一个 Cell，挂在本组下
    /// </summary>
    public MarqueeCellBase GetPrefabInstance(MarqueeCellBase prefab)
    {
        // Returns null rather than throwing. CreateCell passes on whatever the delegate returns,
        // so a null cell is treated as a missing neighbour.
        if (prefab == null)
        {
            Debug.LogError("MarqueeGroup " + name + " has no marquee cell prefab");
            return null;
        }

        // Parenting with worldPositionStays false, then resetting the transform, makes every cell
        // start at the group origin with unit scale, whatever transform the prefab saved.
        MarqueeCellBase cell = Instantiate(prefab, transform, false);
        cell.transform.localPosition = Vector3.zero;
        cell.transform.localRotation = Quaternion.identity;
        cell.transform.localScale = Vector3.one;
        return cell;
    }

    protected virtual void SetPrevious(MarqueeCellBase marqueeItem)
    {
        prevMarquee = marqueeItem;
        AttachCell(prevMarquee);
    }

    protected virtual void SetNext(MarqueeCellBase marqueeItem)
    {
        nextMarquee = marqueeItem;
        AttachCell(nextMarquee);
    }

    protected virtual void SetCurrent(MarqueeCellBase marqueeItem)
    {
        currentMarquee = marqueeItem;
        AttachCell(currentMarquee);
        if (currentMarquee == null)
        {
            return;
        }

        // Fires only when a real cell becomes current, so each reload or turn reports the index
        // once through this action.
        PageNumAction?.Invoke(currentIndex, marqueeTotalCount);
    }

    /// <summary>
    /// 下一页: 上一个 Cell 滑出左侧销毁，当前滑到左侧，下一个滑到前面，再创建新的下一个
    /// </summary>
    public virtual void TurnNext()
    {
        // Paging needs a next cell. At the last index nextMarquee is null, so turning past the end
        // is ignored rather than wrapping.
        if (marqueeDelegate == null || currentMarquee == null || nextMarquee == null)
        {
            return;
        }

        // The references are captured before the Set calls reassign the three slots; otherwise the
        // leaving cell could not be told to exit.
        MarqueeCellBase leaving = prevMarquee;
        MarqueeCellBase oldCurrent = currentMarquee;
        MarqueeCellBase newCurrent = nextMarquee;

        // Example: with a count of 5 at index 2, the index becomes 3. Cell 2 moves to previous,
        // cell 3 becomes current, cell 4 is created as next, and cell 1 exits to the left.
        currentIndex++;
        cellNum = currentIndex;
        SetPrevious(oldCurrent);
        SetCurrent(newCurrent);
        SetNext(CreateCell(currentIndex + 1));

        if (leaving != null)
        {
            leaving.DisappearLeft();
        }
        oldCurrent.MarqueeFrontToLeft();
        newCurrent.MarqueeRightToFront();
        // The new next cell appears instantly on the right; only the outgoing and incoming cells
        // animate.
        if (nextMarquee != null)
        {
            nextMarquee.DisplayRight();
        }

        OnIndexChanged();
    }

    /// <summary>
    /// 上一页: 与 TurnNext 方向相反
    /// </summary>
    public virtual void TurnPrevious()
    {
        if (marqueeDelegate == null || currentMarquee == null || prevMarquee == null)
        {
            return;
        }

        // Mirror of TurnNext: the old next cell exits to the right, and a new previous cell is
        // created for index - 1, which is null at index 0.
        MarqueeCellBase leaving = nextMarquee;
        MarqueeCellBase oldCurrent = currentMarquee;
        MarqueeCellBase newCurrent = prevMarquee;

        currentIndex--;
        cellNum = currentIndex;
        SetNext(oldCurrent);
        SetCurrent(newCurrent);
        SetPrevious(CreateCell(currentIndex - 1));

        if (leaving != null)
        {
            leaving.DisappearRight();
        }
        oldCurrent.MarqueeFrontToRight();
        newCurrent.MarqueeLeftToFront();
        if (prevMarquee != null)
        {
            prevMarquee.DisplayLeft();
        }

        OnIndexChanged();
    }

    /// <summary>
    /// 检查滑动方向: 左滑(或左方向键)下一页，右滑(或右方向键)上一页。
    /// 学习机窗口下每帧检查；应用窗口由页面自己翻页
    /// </summary>
    public virtual void CheckSliderDirection()
    {
        // Both checks run in the same frame, so if left and right register together the page turns
        // forward and then back.
        if (SDKEnvironment.Instance.GetInputEnvironment().IsSliderLeft() || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            TurnNext();
        }

        if (SDKEnvironment.Instance.GetInputEnvironment().IsSliderRight() || Input.GetKeyDown(KeyCode.RightArrow))
        {
            TurnPrevious();
        }
    }

    protected virtual void Update()
    {
        // Input is polled only while cells exist and the window manager is in launcher mode.
        if (isEmpty() || !WindowManager.Instance.IsLauncherMode)
        {
            return;
        }

        CheckSliderDirection();
    }

    private MarqueeCellBase CreateCell(int index)
    {
        // Out-of-range indices never reach the delegate, so it is never asked for index -1 or
        // index count.
        if (marqueeDelegate == null || index < 0 || index >= marqueeTotalCount)
        {
            return null;
        }

        return marqueeDelegate.GetMarqueeItem(this, index);
    }

    private void AttachCell(MarqueeCellBase marqueeItem)
    {
        // Cells already under the group are left alone. Others are reparented with
        // worldPositionStays false, so they keep their local offsets.
        if (marqueeItem == null || marqueeItem.transform.parent == transform)
        {
            return;
        }

        marqueeItem.transform.SetParent(transform, false);
    }

    private void DestroyCell(MarqueeCellBase marqueeItem)
    {
        if (marqueeItem != null)
        {
            marqueeItem.transform.DOKill();
            Destroy(marqueeItem.gameObject);
        }
    }

    private void OnIndexChanged()
    {
        // Both actions receive the same index.
        PageNumeberChangeAction?.Invoke(currentIndex);
        Action?.Invoke(currentIndex);
    }
}
