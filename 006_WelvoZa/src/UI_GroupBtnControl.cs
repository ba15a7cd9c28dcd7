/*
 * Radio-style button group: Init pairs each preset button with a data entry and routes its click
 * to this group, and a click then calls the group callback and moves the single highlight to that
 * button. Release unhooks everything. Soft clicks only move the highlight, while hard clicks go
 * through the button's full click path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_GroupBtnControl<T, Y> : MonoBehaviour where T : UI_GroupButtonItem<Y>
{
    public T[] groupBtns;
    private Action<Y> OnGroupButtonClick { get; set; }

    public virtual void Init(List<Y> dataList, Action<Y> onGroupButtonClick)
    {
        OnGroupButtonClick = onGroupButtonClick;
        // Pairing stops at the shorter list, e.g. 5 buttons and 3 entries wire only the first 3
        // buttons.
        for (int i = 0; i < groupBtns.Length && i < dataList.Count; i++)
        {
            groupBtns[i].OnGroupButtonItemClick = OnGroupButtonClickHandler;
            groupBtns[i].Init(dataList[i], i);
        }
    }

    public void Release()
    {
        if (groupBtns == null)
        {
            Debug.LogError("Plase init before release!!!" + this.GetType().Name);
            return;
        }

        OnGroupButtonClick = null;
        for (int i = 0; i < groupBtns.Length; i++)
        {
            groupBtns[i].OnGroupButtonItemClick = null;
            groupBtns[i].Release();
        }
    }

    //默认选中某个按钮
    public void SelectDefaultButton(int num = 0)
    {
        Debug.Log(groupBtns.Length);
        // Click invokes the Button's onClick, so the default selection also fires the group
        // callback.
        groupBtns[num].Click();
    }

    //只是显示选中按钮的样式
    public void SoftClickByIndex(int index)
    {
        // Highlights are cleared before the range check, so an index at or past the end leaves
        // every button unhighlighted.
        HideAllHighLight();
        if (index >= groupBtns.Length)
        {
            Debug.LogError("Soft Click Index is Out of range");
            return;
        }
        groupBtns[index].ShowHightLightButton();
    }

    //真正点击到了对应的按钮
    public void HardClickByIndex(int index)
    {
        HideAllHighLight();
        if (index >= groupBtns.Length)
        {
            Debug.LogError("Soft Click Index is Out of range");
            return;
        }
        groupBtns[index].Click();
    }

    public void HideAllHighLight()
    {
        foreach (T btn in groupBtns)
        {
            btn.HideHighLightBtn();
        }
    }

    private void ShowBtnHighLight(int inId)
    {
        if (inId < groupBtns.Length)
        {
            groupBtns[inId].ShowHightLightButton();
        }
    }

    private void OnGroupButtonClickHandler(Y data, int index)
    {
        if (OnGroupButtonClick != null)
        {
            OnGroupButtonClick(data);
        }
        HideAllHighLight();
        ShowBtnHighLight(index);
    }
}
