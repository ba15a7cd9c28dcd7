/*
 * Horizontal marquee group with previous/next buttons, a page counter and a tip for empty data.
 * Reloading clears the button listeners before adding them, so repeated reloads do not stack
 * handlers. Turning stops at either end instead of wrapping. The page-info methods take a
 * zero-based current page and a total count, and show the counter and button states only when the
 * total is above 0.
 */
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;

public class HorizontalMarqueeGroup : MarqueeGroup
{
    public Button TurnPreviousButton;
    public Button TurnNextButton;
    public Text PageText;
    public Text TipsText;
    public GameObject TurnPageInfo;

    public override void ReloadMarquee(int currentCellNum = 0)
    {
        base.ReloadMarquee(currentCellNum);
        TurnPreviousButton.onClick.RemoveAllListeners();
        TurnNextButton.onClick.RemoveAllListeners();
        TurnPreviousButton.onClick.AddListener(TurnPrevious);
        TurnNextButton.onClick.AddListener(TurnNext);
    }

    public override void TurnNext()
    {
        // At the last index, marqueeTotalCount - 1, the call is ignored, so the base turn never
        // runs past the end.
        if (currentIndex == marqueeTotalCount - 1)
        {
            return;
        }

        base.TurnNext();
    }

    public override void TurnPrevious()
    {
        // At index 0 the call is ignored, so the first page never turns back.
        if (currentIndex == 0)
        {
            return;
        }

        base.TurnPrevious();
    }

    /// <summary>
    /// 设置Tips的信息
    /// </summary>
    /// <param name="tips"></param>
    public void SetTips(string tips)
    {
        if (TipsText != null)
        {
            TipsText.text = tips;
        }
    }

    /// <summary>
    /// 展示视图无数据时的提示信息,如果totalpage无数据，则提示无数据，如果有数据，就不显示
    /// </summary>
    public void TipsShow(int totalpage)
    {
        // The tip is shown only when totalpage is 0 or negative.
        if (TipsText != null)
        {
            if (totalpage > 0)
            {
                TipsText.gameObject.SetActive(false);
            }
            else
            {
                TipsText.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 展示前后翻页的按钮和页数
    /// totalpage大于0时显示切换按钮和页数，否则不做展示
    /// </summary>
    public void ShowTurnPageInfo(int currentPage, int totalpage)
    {
        if (TurnPageInfo != null)
        {
            if (totalpage > 0)
            {
                TurnPageInfo.SetActive(true);
                SetPageText(currentPage, totalpage);
                ChangeTurnButtonShow(currentPage, totalpage);
            }
            else
            {
                TurnPageInfo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置总页数信息
    /// </summary>
    private void SetPageText(int currentPage, int totalpage)
    {
        if (PageText != null && totalpage > 0)
        {
            // Converts the zero-based page to one-based: page 0 of 5 shows "1/5".
            PageText.text = string.Format("{0}/{1}", currentPage + 1, totalpage);
        }
    }

    /// <summary>
    /// 前后切换显示控制
    /// </summary>
    private void ChangeTurnButtonShow(int currentPage, int totalpage)
    {
        // With currentPage 0 and total 3, previous is disabled and next is enabled; with
        // currentPage 2, next is disabled. A single page disables both buttons.
        var currPage = currentPage + 1;
        if (currentPage + 1 == 1)
        {
            TurnPreviousButton.interactable = false;
        }
        else
        {
            TurnPreviousButton.interactable = true;
        }

        if (currPage == totalpage)
        {
            TurnNextButton.interactable = false;
        }
        else
        {
            TurnNextButton.interactable = true;
        }
    }

    /// <summary>
    /// Hides the tip whenever the group is disabled, so TipsShow must be called again after it is
    /// re-enabled.
    /// </summary>
    private void OnDisable()
    {
        if (TipsText != null)
        {
            TipsText.gameObject.SetActive(false);
        }
    }
}
