/*
 * Adds no behavior of its own: Show and Close only call the SearchStateCB base.
 */
using UnityEngine;
using UnityEngine.UI;

//搜索无结果或者其他不能搜索的状态
public class SearchNoResultPanel : SearchStateCB
{
    public override void Close()
    {
        base.Close();
    }

    public override void Show()
    {
        base.Show();
    }
}
