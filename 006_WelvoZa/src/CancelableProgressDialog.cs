/*
 * A progress dialog that keeps the Progress bar style and adds a cancel button. Init attaches the
 * cancel callback, and hiding clears the bar, its text and that callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening.Core;

public class CancelableProgressDialog : ProgressDialog
{
    [SerializeField]
    private Button cancelBtn;
    private Vector2 tmp = Vector2.zero;

    public CancelableProgressDialog() : base()
    {
        SetStyle(ProgressBarStyle.Progress);
    }

    public void Init(string message = "", string progressMsg = "", UnityAction cancelCallback = null)
    {
        base.Init(ProgressBarStyle.Progress, message, progressMsg);
        cancelBtn.onClick.AddListener(cancelCallback);
    }

    /// <summary>
    /// Both Init overloads ignore any requested style and pass Progress to the base, and SetStyle
    /// below does nothing, so the style cannot change.
    /// </summary>
    public override void Init(ProgressBarStyle style = ProgressBarStyle.Loading, string message = "", string progressMsg = "")
    {
        base.Init(ProgressBarStyle.Progress,message, progressMsg);
    }

    /// <summary>
    /// 进度条应该永远处在比较得体的展示方式
    /// </summary>
    /// <param name="style"></param>
    public override void SetStyle(ProgressBarStyle style)
    {
    }


    protected override void OnDialogHide()
    {
        base.OnDialogHide();
        tmp.x = 0;
        progressImg.rectTransform.sizeDelta = tmp;
        progressText.text = "";
        // Removing all listeners on hide keeps callbacks from earlier shows from piling up, since
        // the cached dialog gets a new one on each Init.
        cancelBtn.onClick.RemoveAllListeners();
    }

    protected override void OnUpdate()
    {
        if (currentProgress >= targetProgress)
        {
            currentProgress = targetProgress;
        }
        tmp.x = progressImg.rectTransform.sizeDelta.x;
        tmp.y = progressImg.rectTransform.sizeDelta.y;//tmp由ProgressImg的宽高组成，由于ProgressImg的Anchor方式为十字形，因此宽高互不影响
        // Bar width is in proportion to a full 480 units, with a floor of 18 so it stays visible;
        // e.g. 0.3 of 1 gives 144. A target of 0 shows an empty bar.
        var ratio = targetProgress > 0 ? currentProgress / targetProgress : 0;
        tmp.x = 480f * ratio;
        if (tmp.x < 18f)
            tmp.x = 18f;
        progressImg.rectTransform.sizeDelta = tmp;       
        if (progressMsg == null) progressMsg = "";
        // The percentage is truncated, not rounded: a message of "Loading " with a ratio of 0.996
        // shows "Loading 99%".
        progressText.text = string.Format("{0}{1}%", progressMsg, (int)(ratio * 100));
    }
}
