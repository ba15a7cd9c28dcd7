/*
 * Version-specific hooks: setting page, config and menu data, top bar and exit visibility per
 * page, returnable pages, the splash image with a completion callback, and the user video window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 版本相关Environment
/// </summary>
public interface IVersionEnvironment
{
    void SetPageID();
    void SetConfigID();
    void SetDownMenuData();
    void SetTopMenuData();
    List<UserVideoType> GetUserVideoHeadTypeList();
    void IsShowTopMenuBar(PageID pageId);
    void ReturnPageAdd(List<PageID> returnablePage);
    void IsShowSetExit(PageID pageID);
    void ShowSplashImage(Action onSplashComplete);
    void RegistUserVideoReturn();
    void ShowUserVideoWindow(GameObject gameObject);
}
