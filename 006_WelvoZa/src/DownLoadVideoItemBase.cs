using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for download list items. Subclasses override the two hooks to show the edit toggle and the
/// selection state.
/// </summary>
public abstract class DownLoadVideoItemBase : ItemBase<DownLoadVideoItem>
{
    public Toggle deleteToggle;
    /// <summary>
    /// 改变删除状态显示
    /// </summary>
    /// <param name="isEditor"></param>
    public virtual void ChangeEditoState(bool isEditor)
    {

    }

    /// <summary>
    /// 改变选中状态显示
    /// </summary>
    /// <param name="ison"></param>
    public virtual void ChangeSelectState(bool ison, List<FileDownloadTask> list = null)
    {

    }
}
