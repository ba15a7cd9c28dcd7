/*
 * Plain data holders for the home window: navigation bar data with its items, and a map from page
 * ID to PageModel.
 */
using System.Collections.Generic;
using UnityEngine;
using WelvoZa;
using LitJson;

/// <summary>
/// 导航栏数据模型
/// </summary>
public class NavigationBarDataModel
{
    public ComponentModel comp;//导航栏的组件基本数据
    public List<NavigationBarItem> data;//导航栏核心数据
}


/// <summary>
/// 导航栏的数据模型
/// 和 名称和图片以及对应按钮的事件
/// </summary>
public class NavigationBarItem
{
    public string name;
    public string pageId;
    public string pics_lowResolutionH;
    public string pics_lowResolutionV;
    public string pics_highResolutionH;
    public ActionModel action;

    public NavigationBarItem(ComponentDataModel data)
    {
        this.name = data.name;
        // pageId takes the action's params path and stays null when either the action or its
        // params is missing; the action itself is copied as it is.
        if (data.action != null && data.action.@params!=null)
        {
            this.pageId = data.action.@params.path;
        }
        action = data.action;
        // data.pics must be non-null, because all three picture fields are read from it.
        this.pics_lowResolutionH = data.pics.lowResolutionH;
        this.pics_lowResolutionV = data.pics.lowResolutionV;
        this.pics_highResolutionH = data.pics.highResolutionH;
    }

}
/// <summary>
/// 页面数据模型
/// key : 页面ID
/// value : 页面数据  最原始的数据
/// </summary>
public class HomePageDataModel
{
    /// <summary>
    /// The map is created with each instance, so it is never null after construction.
    /// </summary>
    public Dictionary<string, PageModel> pageData = new Dictionary<string, PageModel>();
}
