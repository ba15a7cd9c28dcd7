/*
 * Shows only the first entry of a component's data in a single-item cell. SetCompData converts
 * each raw entry to D through a JSON round trip, and SetData binds element 0 and ignores the rest.
 * GetItemCount returns 1 in every case.
 */
using System.Collections.Generic;
using WelvoZa;
using Newtonsoft.Json;
using UnityEngine;

public class SingleItemCompPresenter<D> : SingleItemMarqueeCell<D>, ICompPresenter<D> where D : IExposable
{
    public ComponentModel CompData { get; set; }

    public int GetItemCount()
    {
        return 1;
    }

    public IPagePresenter GetPagePresenter()
    {
        if (this.transform.parent == null)
        {
            return this.transform.GetComponentInParent<IPagePresenter>();
        }

        return this.transform.parent.GetComponent<IPagePresenter>();
    }

    public virtual void SetCompData(ComponentModel compData)
    {
        this.CompData = compData;
        List<D> datalist = new List<D>();
        foreach (var item in compData.data)
        {
            var obj = JsonConvert.SerializeObject(item);
            var objD = JsonConvert.DeserializeObject<D>(obj);
            datalist.Add(objD);
        }

        SetData(datalist);
    }

    /// <summary>
    /// A null or empty list leaves the current view unchanged.
    /// </summary>
    public void SetData(List<D> showing)
    {
        if (showing != null && showing.Count > 0)
        {
            SetData(showing[0]);
        }
    }
}
