/*
 * Bottom navigation bar view that forwards its data, page changes and state changes to its
 * DownNavGroup. OnCreate shows the object and OnRelease hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NavigationBar : BaseView
{
    public const string Prefb = "Widget/NavigationBar";
    public DownNavGroup DownNavGroup;
    public Action<string, bool> NavBarStateChange;
    public Action<string> OnItemClick;

    /// <summary>
    /// 程序第一次启动的时候调用
    /// </summary>
    public override void OnCreate()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 程序运行期间，销毁的时候调用
    /// </summary>
    public override void OnRelease()
    {
        gameObject?.SetActive(false);
    }

    public void SetData(NavigationBarDataModel data)
    {
        DownNavGroup.SetData(data);
    }

    /// <summary>
    /// 页面改变的回调
    /// </summary>
    /// <param name="pageIndex"></param>
    public void OnPageChanged(int pageIndex)
    {
        DownNavGroup.OnPageChanged(pageIndex);
    }

    /// <summary>
    /// Passes the page ID and Domove flag on unchanged; Domove defaults to false.
    /// </summary>
    public void Changestate(string PagdeID, bool Domove=false)
    {
        DownNavGroup.Changestate(PagdeID, Domove);
    }
}
