using UnityEngine;

/// <summary>
/// Stores a window's local transform values; subclasses define what showing and hiding do.
/// WindowManager drives the life cycle: ShowWindow on open, HideWindow when another window covers
/// it, ResumeWindow when it is on top again, OnWindowDestory when it leaves the stack.
/// </summary>
public abstract class WindowBase : MonoBehaviour 
{
    public Vector3 windowLocalPosition;

    public Quaternion windowLocalRotation;

    public Vector3 windowLocalScale;

    /// <summary>
    /// 打开页面时传入的参数 (可为 null)
    /// </summary>
    public Bundle param;

    /// <summary>
    /// 页面曝光标记: 每次显示或恢复页面换一个新值，曝光统计以它区分不同的页面浏览
    /// </summary>
    private int pvTag;
    private static int pvTagSeed;

    protected abstract void OnWindowShow();

    protected abstract void OnWindowHide();  

    /// <summary>
    /// 上层页面关闭后，本页面重新回到栈顶
    /// </summary>
    public virtual void OnWindowResume()
    {
    }

    /// <summary>
    /// 页面出栈时调用，默认销毁页面
    /// </summary>
    public virtual void OnWindowDestory()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 返回键: 返回 true 表示页面自己处理了返回，否则由 WindowManager 返回上一页面
    /// </summary>
    public virtual bool OnBackPressed()
    {
        return false;
    }

    public int PvTag()
    {
        return pvTag;
    }

    public void ShowWindow()
    {
        pvTag = ++pvTagSeed;
        OnWindowShow();
    }

    public void HideWindow()
    {
        OnWindowHide();
    }

    public void ResumeWindow()
    {
        pvTag = ++pvTagSeed;
        OnWindowResume();
    }
}
