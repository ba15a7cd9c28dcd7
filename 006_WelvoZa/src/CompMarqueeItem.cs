/*
 * Adds component-model slots to an exposable item; Expose falls back to the base behaviour only
 * when CompData is unset, and otherwise does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelvoZa;
using IxvoRa.Class;
using Newtonsoft.Json;
using LitJson;

public abstract class CompMarqueeItem<T>:ExposableItem<T> where T:IExposable
{
    public ComponentModel CompData { get; set; }
    public ComponentModel CompDataMoreFilter { get; set; }

    public override void Expose(int pvTag)
    {
        if (CompData == null)
        {
            base.Expose(pvTag);
            return;
        }
    }
}
