/*
 * A marquee cell that builds a component presenter from a ComponentModel, fills it with a data
 * list and can add a title label. curState sets the look. NON_MAIN_VISUAL makes a CommonComp
 * presenter start in simple view and hides the title, while MAIN_VISUAL shows the title.
 * ShowSimpleView and ShowDetailView switch both later. curState must therefore be set before
 * SetData and SetCompTitle are called.
 */
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GroupCompMarqueeCell : VerticalMarqueeCellBase<ExposableItem<IExposable>, IExposable>
{
    ICompPresenter currCompPresenter;
    AbstractLabel CompTitle;
    public GroupCompView.State curState;
    ComponentModel curComp;

    /// <summary>
    /// 根据组件、数据集合设置整屏内容
    /// </summary>
    /// <param name="comp"></param>
    /// <param name="dataList"></param>
    public void SetData<D>(ComponentModel comp, List<D> dataList, Action<D> OnItemClick) where D : IExposable
    {
        curComp = comp;
        // Each call creates a new presenter under this cell and replaces currCompPresenter, even
        // when the factory returns null.
        ICompPresenter<D> presenter = ViewFactory.Create<ICompPresenter<D>>(comp, this.gameObject.transform);
        if(presenter is CommonComp)
        {
            (presenter as CommonComp).IsSimpleView = (curState == GroupCompView.State.NON_MAIN_VISUAL);
        }
        if (presenter != null)
        {
            presenter.SetData(dataList);
        }

        if (presenter != null)
        {
            // The click handler is attached after the data, and only when a presenter was created.
            presenter.OnItemClick = OnItemClick;
        }

        currCompPresenter = presenter;
    }

    public ComponentModel GetCurComp()
    {
        return curComp;
    }

    /// <summary>
    /// 根据title组件设置
    /// </summary>
    /// <param name="titleComp"></param>
    public void SetCompTitle(ComponentModel titleComp)
    {
        if (titleComp != null)
        {
            if (CompTitle == null)
            {
                // The label is created once, from the first non-null title component, and then
                // reused; later calls only update its data and visibility. A null titleComp leaves
                // the label untouched.
                CompTitle = ViewFactory.Create<AbstractLabel>(titleComp, this.gameObject.transform);
            }
            if (curState == GroupCompView.State.MAIN_VISUAL)
            {
                CompTitle?.Show();
                CompTitle?.SetData(titleComp);
            }
            else
            {
                CompTitle?.Hide();
                CompTitle?.SetData(titleComp);
            }
        }
    }

    public void ShowSimpleView()
    {
        if (currCompPresenter is CommonComp)
        {
            (currCompPresenter as CommonComp).ShowSimpleView();
        }
        if (CompTitle != null)
        {
            CompTitle.Hide();
        }
    }

    public void ShowDetailView()
    {
        if (currCompPresenter is CommonComp)
        {
            (currCompPresenter as CommonComp).ShowDetailView();
        }
        if (CompTitle != null)
        {
            CompTitle.Show();
        }
    }
}
