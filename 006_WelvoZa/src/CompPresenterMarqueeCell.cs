/*
 * Base for components that turn a ComponentModel into a typed list D and show one item per entry.
 * SetCompData either converts the embedded data entries through a JSON round trip or, when there
 * are none, fetches them with FetchData. SetData then runs a fixed pipeline. OnPreRefreshData
 * clears the container and rejects unusable input, OnRefreshData creates, places and binds each
 * item, and OnAfterRefreshData passes leftover recyclers to Helper.UIDestroy and starts exposure.
 * Subclasses supply OnCreateItem and OnBindItem and may override any step. The recyclers list is
 * shared between clearing, creation and cleanup.
 */
using System.Collections.Generic;
using WelvoZa;
using UnityEngine;
using IxvoRa.Class;
using Newtonsoft.Json;

public abstract class CompPresenterMarqueeCell<T, D> : MultiItemMarqueeCell<T, D>, ICompPresenter<D>, ICompAdapter<T, D>
    where T : IExposableItem
    where D : WelvoZa.ItemBean
{
    /// <summary>
    /// Set by SetData and cleared to null when OnPreRefreshData rejects input; GetDisplayCount
    /// reads it.
    /// </summary>
    protected List<D> dataLists;

    public ComponentModel CompData { get; set; }

    public ComponentModel CompDataMoreFilter { get; set; }

    /// <summary>
    /// Transforms taken out of the container during a refresh. CreateItem removes reused ones, and
    /// whatever remains goes to Helper.UIDestroy.
    /// </summary>
    private List<Transform> recyclers = new List<Transform>();

    protected abstract T OnCreateItem(Transform itemContainer, int index, List<Transform> recyclers);


    protected abstract void OnBindItem(T item, D data, int index);


    /// <summary>
    /// Each loose entry is serialized and deserialized into D, which converts it to the concrete
    /// type; a null data list triggers FetchData instead.
    /// </summary>
    public virtual void SetCompData(ComponentModel compData)
    {
        this.CompData = compData;
        if (compData.data == null)
        {
            FetchData();
        }
        else
        {
            List<D> datalist = new List<D>();
            foreach (var item in compData.data)
            {
                var obj = JsonConvert.SerializeObject(item);
                var objD = JsonConvert.DeserializeObject<D>(obj);
                datalist.Add(objD);
            }

            SetData(datalist);
        }
    }

    public void SetData(List<D> data)
    {
        if (!OnPreRefreshData(data))
        {
            return;
        }

        // Stored before OnRefreshData so that overrides reading dataLists or GetDisplayCount see
        // the new list.
        this.dataLists = data;

        OnRefreshData(data);
        OnAfterRefreshData();
    }

    protected virtual bool OnPreRefreshData(List<D> data)
    {
        // Existing children are handed to Helper.RemoveChildren together with recyclers, ready for
        // reuse or destruction after the refresh.
        if (itemContainer.childCount > 0)
        {
            Helper.RemoveChildren(itemContainer, recyclers);
        }

        // An inactive object or a null or empty list clears dataLists, so GetDisplayCount returns
        // 0.
        if (!gameObject.activeSelf || data == null || data.Count <= 0)
        {
            dataLists = null;
            return false;
        }

        return true;
    }

    protected virtual void OnRefreshData(List<D> data)
    {
        EnsureItemContainer();
        for (int i = 0; i < data.Count; i++)
        {
            T item = CreateItem(itemContainer, i);
            var itemMB = (MonoBehaviour)(object)item;
            // SetParent keeps the world transform by default, so position, scale and rotation are
            // reset to local defaults afterwards.
            itemMB.transform.SetParent(itemContainer);
            itemMB.transform.localPosition = Vector3.zero;
            itemMB.transform.localScale = Vector3.one;
            itemMB.transform.localRotation = Quaternion.identity;
            BindItem(item, data[i], i);
        }
    }

    protected virtual void OnAfterRefreshData()
    {
        Helper.UIDestroy(recyclers);
        // 通知内部 Item 开始曝光
        ExposeItems();
    }

    /// <summary>
    /// Removing the returned transform from recyclers keeps OnAfterRefreshData from destroying an
    /// item that was reused.
    /// </summary>
    public T CreateItem(Transform itemContainer, int index)
    {
        T item = OnCreateItem(itemContainer, index, recyclers);

        Transform transform = ((MonoBehaviour)(object)item).transform;
        recyclers.Remove(transform);

        return item;
    }

    /// <summary>
    /// Lets the non-generic adapter get a GameObject from items that are components or GameObjects;
    /// any other type is logged and gives null.
    /// </summary>
    GameObject ICompAdapter.CreateItem(Transform itemContainer, int index)
    {
        var item = CreateItem(itemContainer, index);

        if (item is Component)
        {
            return ((Component)(object)item).gameObject;
        }

        if (item is GameObject)
        {
            return (GameObject)(object)item;
        }

        LorroLin.MGPLogger.LogError("ICompAdapter.OnCreateItem() must return GameObject or ComponentDataModel");
        return null;
    }

    /// <summary>
    /// The data is cast to D, so passing another type throws an InvalidCastException.
    /// </summary>
    public void BindItem(GameObject item, object data, int index)
    {
        if (item == null)
        {
            LorroLin.MGPLogger.LogWarning("The Binded item is null!");
            return;
        }

        T itemT = item.GetComponent<T>();
        BindItem(itemT, (D)data, index);
    }

    public void BindItem(T item, D data, int index)
    {
        OnBindItem(item, data, index);
    }

    /// <summary>
    /// Uses the IPagePresenter on the direct parent, or searches upward from this object when it
    /// has no parent.
    /// </summary>
    public virtual IPagePresenter GetPagePresenter()
    {
        if (this.transform.parent == null)
        {
            return this.transform.GetComponentInParent<IPagePresenter>();
        }

        return this.transform.parent.GetComponent<IPagePresenter>();
    }

    protected virtual int GetDisplayCount()
    {
        if (dataLists != null)
        {
            return dataLists.Count;
        }
        else
        {
            return 0;
        }
    }

    public override int GetItemCount()
    {
        return GetDisplayCount();
    }

    /// <summary>
    /// 拉取legoapi接口数据
    /// </summary>
    protected virtual void FetchData()
    {
        if ("POMS_NODE".Equals(this.CompData.dataSource))
        {
            var requested = this.CompData;
            HomeWindowBusinessManger.Instance.legoApiHander.GetCompData(requested.location, (resp) =>
            {
                List<D> datalist = HomeWindowBusinessManger.Convert<D>(resp);
                if (datalist != null)
                {
                    List<ComponentDataModel> dataModellist = new List<ComponentDataModel>();
                    foreach (var item in datalist)
                    {
                        var obj = JsonConvert.SerializeObject(item);
                        var objD = JsonConvert.DeserializeObject<ComponentDataModel>(obj);
                        dataModellist.Add(objD);
                    }

                    requested.data =
                        dataModellist;
                    if (object.ReferenceEquals(requested, this.CompData))
                    {
                        SetData(datalist);
                    }
                }
            });
        }
    }
}
