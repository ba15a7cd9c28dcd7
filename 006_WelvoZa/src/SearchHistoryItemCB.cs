/*
 * Displays one search-history entry and forwards its clicks. A tap sends the full stored string to
 * the click callback with "1" and 20, unless the item is in delete mode. The delete button sends
 * the string to the delete callback. Listeners are added in Start and removed in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SearchHistoryItemCB : BaseTextItem
{
    public Button deleteBtn;

    private string SearchStr;

    public Button SearchHistoryItemButton;
    private bool isDelete = false;//记录是否进入删除模式
    private new Action<string, string, int> clickAction;
    private new Action<string, string> deleteAction;
    private void Start()
    {
        SearchHistoryItemButton.onClick.AddListener(SearchHistoryClick);
        deleteBtn.onClick.AddListener(OnDeleteItem);
    }

    public override void SetDate(string str, Action<string, string, int> action, Action<string, string> deleteaction)
    {
        // Strings longer than 7 characters show their first 8 plus "...", so a 10-character word
        // shows 8 characters and the dots, and an 8-character word also gets the suffix.
        textFild.text = str.Length > 7 ? str.Substring(0, 8) + "..." : str;
        SearchStr = str;
        clickAction = action;
        deleteAction = deleteaction;
    }

    public void RefreshDeleteState(bool isdete)
    {
        isDelete = isdete;
        deleteBtn.gameObject.SetActive(isDelete);
    }

    private void SearchHistoryClick()
    {
        //查询历史记录
        if (!isDelete)
            clickAction?.Invoke(SearchStr, "1", 20);
    }

    public void OnDeleteItem()
    {
        //删除该历史记录
        deleteAction?.Invoke(SearchStr, "");
    }

    private void OnDestroy()
    {
        SearchHistoryItemButton.onClick.RemoveListener(SearchHistoryClick);
        deleteBtn.onClick.RemoveListener(OnDeleteItem);
    }
}
