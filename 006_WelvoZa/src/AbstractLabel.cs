/*
 * Base view for label components; SetData does nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;
using DG.Tweening;

public abstract class AbstractLabel : BaseView
{
    public const string compType = "LABEL";

    public virtual void SetData(ComponentModel compData)
    {
    }
}
