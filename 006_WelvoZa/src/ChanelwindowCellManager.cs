/*
 * Runs a looping horizontal carousel of page views under chanelwindow.TempRoot, normally three
 * children showing the previous, current and next page. Actions on ChanelWindowBusinessManager
 * drive it: doMoveLeft and doMoveRight tween the root by one cell width, and BeforeJumpIndex
 * chooses between a short stepped tween and an in-place refill. During a move, the child at one
 * end is reset, given new data and moved to the other end, so the children stay ordered left to
 * right. Each child's page index is read back from the number after the first underscore in its
 * name, and every move ends in MoveDone.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LorroLin;
using UnityEngine;
using UnityEngine.UI;

public class ChanelwindowCellManager : MonoBehaviour
{
    public ChanelWindow chanelwindow;
    /// <summary>
    /// Reused by ResetCellView to hold the children in sibling order.
    /// </summary>
    private List<ChanelWindow_DetailsPage> listChanelWindow_DetailsPage = new List<ChanelWindow_DetailsPage>();
    
    Tweener tweener;
    private int index;
    private int newindex;
    private string[] splitString;

    /// <summary>
    /// Subscribes to the singleton's actions; OnDestroy removes the same handlers so that the
    /// manager does not call into a destroyed object.
    /// </summary>
    private void Awake() {
        ChanelWindowBusinessManager.Instance.doMoveLeft += DoMoveLeft;
        ChanelWindowBusinessManager.Instance.doMoveRight += DoMoveRight;
        ChanelWindowBusinessManager.Instance.BeforeJumpIndex += JumpToIndex;

    }

    private void OnDestroy() {
        ChanelWindowBusinessManager.Instance.doMoveLeft -= DoMoveLeft;
        ChanelWindowBusinessManager.Instance.doMoveRight -= DoMoveRight;
        ChanelWindowBusinessManager.Instance.BeforeJumpIndex -= JumpToIndex;
    }

    /*
     * 准备数据
     * 三个 pages
     */
    public void ReadyLoadData() {
        /*
         * 清理资源
         */
        UiTools.CleanChild(chanelwindow.TempRoot);
        
        // With no pages nothing is built; with one page, a single view is placed at x 48 and the
        // move handlers return early.
        if(chanelwindow.GetNumberOfCells() == 0)
        {
            return;
        }

        if(chanelwindow.GetNumberOfCells() == 1)
        {
            chanelwindow.GetCellView(0, 0, 48.0f);
            return;
        }

        // Example with 5 pages, cell size 100 and cellOffset 10: PageNum 0, 1 and 2 show pages 4,
        // 0 and 1 at x -62, 48 and 158. With 2 pages, only PageNum 0 and 1 are built, showing
        // pages 1 and 0.
        for (int PageNum = 0; PageNum < 3; ++PageNum)
        {
            if(PageNum < chanelwindow.GetNumberOfCells())
            {
                chanelwindow.GetCellView(0, PageNum == 0 ? chanelwindow.GetNumberOfCells() - 1 : PageNum - 1, (PageNum - 1) * (chanelwindow.GetCellViewSize() + chanelwindow.cellOffset) + 48.0f);
            }
        }
    }

    /*
     *  左移：最后一个变成第一个
     */
    private void DoMoveLeft() {
        if(chanelwindow.GetNumberOfCells() == 1)
        {
            return;
        }

        // Shifts the root left by one cell plus spacing over 0.5 s. SetLastCell runs when the
        // tween starts, so the incoming page is filled before it scrolls into view.
        float x = chanelwindow.TempRoot.anchoredPosition.x - chanelwindow.GetCellViewSize() - chanelwindow.cellOffset;

        tweener = chanelwindow.TempRoot.DOAnchorPosX(x, 0.5f).OnComplete(MoveDone).OnStart(SetLastCell);
    }

    //跳转的左移
    private void DoMoveLeft(int times) {
        if(chanelwindow.GetNumberOfCells() == 1)
        {
            return;
        }

        JumpMove(times, true);
    }


    /*
     *  右移：第一个变成最后一个
     */
    private void DoMoveRight() {
        if(chanelwindow.GetNumberOfCells() == 1)
        {
            return;
        }

        float x = chanelwindow.TempRoot.anchoredPosition.x + chanelwindow.GetCellViewSize() + chanelwindow.cellOffset;

        // Mirrors the left move: the root moves right, and SetFirstCell fills a new leftmost page
        // as the tween starts.
        tweener = chanelwindow.TempRoot.DOAnchorPosX(x, 0.5f).OnComplete(MoveDone).OnStart(SetFirstCell);
    }

    private void DoMoveRight(int times) {
        if(chanelwindow.GetNumberOfCells() == 1)
        {
            return;
        }

        JumpMove(times, false);
    }


    /*
     *  跳转移动
     */

    private void JumpMove(int num, bool isLeft) {
        // Moves one cell per call with a 0.1 s tween and calls itself from OnComplete until num
        // steps are done, so each step starts only after the previous one has finished. Callers
        // pass a distance plus one, so num is at least 1.
        float x = 0;
        // Before each step, every child is told the direction through ReadyMoveLeft or
        // ReadyMoveRight.
        CellMove(isLeft);
        if (isLeft) {
            x = chanelwindow.TempRoot.anchoredPosition.x - chanelwindow.GetCellViewSize() - chanelwindow.cellOffset;
            // Unlike in DoMoveLeft, the recycled cell is placed before the tween begins, and the
            // target x was read from the root just above.
            SetLastCell();
            tweener = chanelwindow.TempRoot.DOAnchorPosX(x, 0.1f).OnComplete(() => {
                if(--num == 0) {
                   MoveDone();
                } else {
                   JumpMove(num, isLeft);
                }
            });
        } else {
            x = chanelwindow.TempRoot.anchoredPosition.x + chanelwindow.GetCellViewSize() +
                chanelwindow.cellOffset;
            SetFirstCell();
            tweener = chanelwindow.TempRoot.DOAnchorPosX(x, 0.1f).OnComplete(() => {
                if(--num == 0){
                MoveDone(); 
                }
                else {
                 JumpMove(num, isLeft);  
                }
            });
        }
    }

    /**
     *  每个子节点移动
     */
    private void CellMove(bool isLeft) {
        for (int i = 0; i < chanelwindow.TempRoot.childCount; i++) {
            ChanelWindow_DetailsPage component = chanelwindow.TempRoot.GetChild(i).GetComponent<ChanelWindow_DetailsPage>();
            if (isLeft == true) {
                component.ReadyMoveLeft();
            } else {
                component.ReadyMoveRight();
            }
        }
    }

    private void ResetCellView() {
        listChanelWindow_DetailsPage.Clear();
        // All title objects are hidden before the refill.
        foreach (var item in ChanelWindowBusinessManager.Instance.TitleGroups) {
            item.Value.SetActive(false);
        }

        for (int PageNum = 0; PageNum < chanelwindow.TempRoot.childCount; ++PageNum) {
            ChanelWindow_DetailsPage window = chanelwindow.TempRoot.GetChild(PageNum).GetComponent<ChanelWindow_DetailsPage>();
            window.Reset();
            listChanelWindow_DetailsPage.Add(window);
        }

        // Each child keeps its x position and only its data changes: child 0 gets curPageNum - 1,
        // child 1 gets curPageNum and any later child gets curPageNum + 1, wrapping at both ends.
        // With 5 pages and curPageNum 0, this gives 4, 0, 1.
        for (int i = 0; i < listChanelWindow_DetailsPage.Count; i++) {
            float posX = listChanelWindow_DetailsPage[i].transform.GetRecttransform().anchoredPosition.x;
            if (i == 0) {
                newindex = ChanelWindowBusinessManager.Instance.curPageNum - 1 < 0 ? chanelwindow.GetNumberOfCells() - 1 : ChanelWindowBusinessManager.Instance.curPageNum - 1;
            }
            else if(i == 1){
                newindex = ChanelWindowBusinessManager.Instance.curPageNum;
            }
            else {
                newindex = (ChanelWindowBusinessManager.Instance.curPageNum + 1) > (chanelwindow.GetNumberOfCells() - 1) ? 0 : ChanelWindowBusinessManager.Instance.curPageNum + 1;
            }
            chanelwindow.SetCellViewData(listChanelWindow_DetailsPage[i], newindex , posX, 1);
        }
        MoveDone();
    }

    private void JumpToIndex(int index) {
        if (chanelwindow.GetNumberOfCells() == 1) {
            return;
        }

        // prev and next are the pages shown by the leftmost and rightmost children.
        splitString = chanelwindow.TempRoot.GetChild(0).name.Split('_');
        int prev = int.Parse(splitString[1]);
        splitString = chanelwindow.TempRoot.GetChild(chanelwindow.TempRoot.childCount - 1).name.Split('_');
        int next = int.Parse(splitString[1]);
        int distancePrev = Mathf.Abs(index - prev);
        int distanceNext = Mathf.Abs(index - next);
        // Example: the children show 4, 5 and 6. Target 3 gives distancePrev 1, so two right steps
        // centre page 3; target 7 gives distanceNext 1, so two left steps centre page 7; target 9
        // is farther away and triggers ResetCellView. Distances are plain differences, not
        // measured around the wrap.
        if (distancePrev <= distanceNext && distancePrev <= 1) {
            DoMoveRight(distancePrev + 1);
        } else if(distancePrev > distanceNext && distanceNext <= 1) {
            DoMoveLeft(distanceNext + 1);
        } else {
            ResetCellView();
        }
    }



    /*
     * 左移
     * 设置最后一个的数据
     */
    private void SetLastCell() {
        // Recycles the leftmost child: it is placed one cell plus spacing to the right of the
        // rightmost child and given the following page, wrapping from the last page to 0.
        // SetAsLastSibling keeps sibling order equal to screen order, which the GetChild(0) and
        // last-child lookups rely on.
        ChanelWindow_DetailsPage window = chanelwindow.TempRoot.GetChild(0).GetComponent<ChanelWindow_DetailsPage>();
        window.Reset();

        float posX = chanelwindow.TempRoot.transform.GetChild(chanelwindow.TempRoot.childCount - 1).GetRecttransform().anchoredPosition.x + chanelwindow.GetCellViewSize() + chanelwindow.cellOffset;
        
        splitString = chanelwindow.TempRoot.transform.GetChild(chanelwindow.TempRoot.childCount - 1).name.Split('_');
        index = int.Parse(splitString[1]);

        newindex = index + 1  > chanelwindow.GetNumberOfCells() - 1 ? 0 : index + 1;
        chanelwindow.SetCellViewData(window, newindex, posX, 1);
        window.transform.SetAsLastSibling();
    }

    /*
     * 右移
     * 设置第一个的数据
     */
    private void SetFirstCell() {
        // Mirrors SetLastCell: the rightmost child moves to the left of the leftmost one and gets
        // the preceding page, wrapping from 0 to the last page.
        ChanelWindow_DetailsPage window = chanelwindow.TempRoot.GetChild(chanelwindow.TempRoot.childCount - 1).GetComponent<ChanelWindow_DetailsPage>();
        window.Reset();

        float posX = chanelwindow.TempRoot.transform.GetChild(0).GetRecttransform().anchoredPosition.x
                     - chanelwindow.GetCellViewSize() - chanelwindow.cellOffset;

        splitString = chanelwindow.TempRoot.transform.GetChild(0).name.Split('_');
        index = int.Parse(splitString[1]);

        newindex = index - 1 < 0 ? chanelwindow.GetNumberOfCells() - 1 : index - 1;

        chanelwindow.SetCellViewData(window, newindex, posX, 1);

        window.transform.SetAsFirstSibling();
    }


    /*
     * 滑动完成
     */
    private void MoveDone() {
        
        // Clears the business manager's MoveDone flag so that another move can be accepted, and
        // tells the pages which page was reached (its group and card exposure).
        ChanelWindowBusinessManager.Instance.MoveDone = true;
        // Reports the manager's curPageNum as it stands when the move completes.
        ChanelWindowBusinessManager.Instance.JumpIndex?.Invoke(ChanelWindowBusinessManager.Instance.curPageNum, false, false);
    }
}
