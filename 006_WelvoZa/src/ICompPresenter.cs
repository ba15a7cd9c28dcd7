using System;
using System.Collections.Generic;

/// <summary>
/// A lego component view: it takes its component's layout data and shows its rows.
/// </summary>
public interface ICompPresenter
{
    ComponentModel CompData { get; set; }

    void SetCompData(ComponentModel compData);

    int GetItemCount();

    IPagePresenter GetPagePresenter();
}

/// <summary>
/// A component view whose rows are of type D.
/// </summary>
public interface ICompPresenter<D> : ICompPresenter
{
    Action<D> OnItemClick { get; set; }

    void SetData(List<D> data);
}
