/*
 * Dialog that shows either a loading image or a fill bar with a percentage label, depending on its
 * style. Init, SetStyle, InitDialog and OnDialogShow each reapply the style by switching the two
 * visuals on or off. UpdateProgress only stores the numbers; in Progress style, OnUpdate turns
 * them into the bar fill and the label each frame. Hiding the dialog resets the current value to
 * zero.
 */
using System;
using IxvoRa;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using DG.Tweening;

public class ProgressDialog: DialogBase
{
    public Image progressImg;
    public Text progressText;
    public Text text;

    public Image loadingImage;
    public GameObject progressContainer;
    
    [SerializeField] private ProgressBarStyle style;

    /// <summary>
    /// This is the denominator of the ratio. It defaults to 100, so plain percentages can be passed
    /// to UpdateProgress.
    /// </summary>
    [SerializeField] protected float targetProgress = 100;
    [SerializeField] protected float currentProgress = 0;
    /// <summary>
    /// Text placed before the percentage in the label. A null value becomes an empty string on the
    /// next Progress-style frame.
    /// </summary>
    protected string progressMsg;
    
    public virtual void Init(ProgressBarStyle style = ProgressBarStyle.Loading, string message = "", string progressMsg = "")
    {
        this.style = style;
        text.text = message;
        this.progressMsg = progressMsg;
        InitDialog();
    }

    public override void InitDialog()
    {
        this.SwitchStyle();
    }

    protected override void OnDialogHide()
    {
        currentProgress = 0;
    }

    protected override void OnDialogShow()
    {
        this.SwitchStyle();
    }

    public override void ReleaseDialog()
    {
    }

    public virtual void SetStyle(ProgressBarStyle style)
    {
        this.style = style;
        this.SwitchStyle();
    }

    protected virtual void SwitchStyle()
    {
        if (style == ProgressBarStyle.Loading)
        {
            loadingImage?.gameObject.SetActive(true);
            progressContainer?.SetActive(false);
        }
        else
        {
            loadingImage?.gameObject.SetActive(false);
            progressContainer?.SetActive(true);
        }
    }

    public void UpdateProgress(float progress, float totalProgress = 100)
    {
        this.targetProgress = totalProgress;
        this.currentProgress = progress;
    }

    void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
        if (style == ProgressBarStyle.Progress)
        {
            // Clamps overshoot so fillAmount never exceeds 1 and the text never passes 100%. A
            // totalProgress of 0 shows an empty bar.
            if(currentProgress >= targetProgress)
            {
                currentProgress = targetProgress;
            }
            // For example, 30 of 60 gives a ratio of 0.5, a fill of 0.5 and a label of the prefix
            // plus "50%". The int cast truncates, so a ratio of 0.999 shows 99%.
            float ratio = targetProgress > 0 ? currentProgress / targetProgress : 0;
            progressImg.fillAmount = ratio;
            if(progressMsg == null)
            {
                progressMsg = "";
            }
            progressText.text = string.Format("{0}{1}%", progressMsg, (int)(ratio *100f ));
        }
    }
    
    public enum ProgressBarStyle
    {
        Loading,
        Progress
    }

    public delegate void ProgressUpdate(float total, float cur);
}
