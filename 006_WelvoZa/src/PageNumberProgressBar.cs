/*
 * Shows page progress on a Scrollbar: the handle size is one page's share, and its value is the
 * current page's position between the first and last pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageNumberProgressBar : BaseView
{
    public const string Prefb = "Widget/PageNumberProgressBar";

    public Scrollbar scrollbar;

    public override void OnCreate()
    {
        scrollbar = GetComponent<Scrollbar>();
    }

    public void ReLoadProgressBar(int totalPage)
    {
        scrollbar.value = 0;
        scrollbar.size = 1f / totalPage;
    }



    public void UpdateProgressBar(int currentPage, int totalPage)
    {
        if (currentPage < 0 || totalPage <= 1)
        {
            scrollbar.value = 1;
            scrollbar.size = 1;
            return;
        }
        // For example, page 2 of 5 gives value 2/4 = 0.5 and size 0.2. A negative page, or a total
        // of one page or fewer, fills the bar.
        float ratio = (float)currentPage / (float)(totalPage - 1);
        scrollbar.value = ratio;
        scrollbar.size = 1f / totalPage;
    }
}
