/*
 * Button group built at runtime: InitGroup clones the template item once per data entry under
 * itemContainer, Init maps each data value to its clone and lets the base class wire them, and
 * SoftClick or HardClick reach a button by its data. ClearGroup destroys the clones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DynamicGroup<T, Y> : UI_GroupBtnControl<T, Y> where T : UI_GroupButtonItem<Y>
{
    public T item;
    public Transform itemContainer;

    private List<T> itemList;
    private Dictionary<Y, T> buttonDic;

    public void InitGroup(List<Y> dataList, Action<Y> onDynamicGroupBtnClick)
    {
        if (itemList == null)
        {
            itemList = new List<T>();
        }
        itemList.Clear();

        // The template is active while it is cloned so the clones start active, and it is hidden
        // again afterwards so that only the clones show.
        item.gameObject.SetActive(true);
        for (int i = 0; i < dataList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(item.gameObject);
            T newItem = go.GetComponent<T>();
            newItem.transform.SetParent(itemContainer);
            newItem.transform.localPosition = Vector3.zero;
            newItem.transform.localRotation = Quaternion.identity;
            newItem.transform.localScale = Vector3.one;

            itemList.Add(newItem);
        }
        item.gameObject.SetActive(false);
        Init(itemList, dataList, onDynamicGroupBtnClick);
    }

    public void ClearGroup()
    {
        Clear();
    }

    protected void Init(List<T> groupBtnList, List<Y> dataList, Action<Y> onGroupButtonClick)
    {
        if (buttonDic == null)
        {
            buttonDic = new Dictionary<Y, T>();
        }
        buttonDic.Clear();
        groupBtns = groupBtnList.ToArray();

        // On a count mismatch groupBtns has already been replaced, but the map stays empty and no
        // button gets wired.
        if (groupBtnList.Count != dataList.Count)
        {
            Debug.Log("LQR Init Group button error : " + this.GetType().Name);
            return;
        }
        for (int i = 0; i < groupBtns.Length; i++)
        {
            // Data values are dictionary keys, so two equal entries make Add throw an
            // ArgumentException.
            buttonDic.Add(dataList[i], groupBtns[i]);
        }
        Init(dataList, onGroupButtonClick);
    }

    protected void Clear()
    {
        if (groupBtns == null)
        {
            return;
        }
        for (int i = 0; i < groupBtns.Length; i++)
        {
            UnityEngine.Object.Destroy(groupBtns[i].gameObject);
        }
        groupBtns = null;
    }
    
    public void SoftClick(Y data) {
        HideAllHighLight();
        // A data value that is not in the map throws KeyNotFoundException. SoftClick only moves
        // the highlight, while HardClick runs the button's click path, which also fires the group
        // callback.
        buttonDic[data].ShowHightLightButton();
    }

    public void HardClick(Y data) {
        HideAllHighLight();
        buttonDic[data].Click();
    }
}
