/*
 * Builds UI component presenters from a ComponentModel. The type, style and window type are looked
 * up in CompConfig, and the matching prefab is loaded from Resources and instantiated. The new
 * presenter is given the model and parented at the container's local origin. The non-generic
 * overload first tries to reuse a matching object from a caller-supplied recycle list, and only
 * instantiates when none fits. A missing config entry or any exception in either path gives a null
 * return, so callers must check for null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelvoZa;

public class CompBuilder {
    /// <summary>
    /// In this generic overload, data is set on the new presenter before it is reparented, whereas
    /// ResetComp parents first. This overload does no recycling.
    /// </summary>
    public static ICompPresenter<D> CreateCompInst<D>(ComponentModel comp, Transform container, WindowType windowType = WindowType.COMMON) where D : IExposable {
        try {
            LorroLin.MGPLogger.LogInfo($"createCompInst {comp.compType} {comp.compStyle} {windowType}");
            var compConfig = CompConfig.Instance.GetCompConfig(comp.compType, comp.compStyle, windowType);
            if (compConfig != null) {
                LorroLin.MGPLogger.LogInfo("createCompInst prefab " + compConfig.compPrefeb);
                // The prefab name is appended to GlobalDefine.CompPath. If the loaded object has
                // no ICompPresenter<D>, the SetCompData call below throws and the catch returns
                // null.
                var compInst =
                    GameObject.Instantiate(Resources.Load<GameObject>(GlobalDefine.CompPath + compConfig.compPrefeb))
                        .GetComponent<ICompPresenter<D>>();
                compInst.SetCompData(comp);
                var rectTrans = (compInst as MonoBehaviour).GetComponent<RectTransform>();
                // Position, rotation and scale are then forced to identity values, so the instance
                // sits at the container's origin whatever transform the prefab was saved with.
                rectTrans.SetParent(container);
                rectTrans.localPosition = Vector3.zero;
                rectTrans.localRotation = Quaternion.identity;
                rectTrans.localScale = Vector3.one;
                return compInst;
            }
            else {
                LorroLin.MGPLogger.LogInfo("no comp");
            }
        }
        catch (Exception ex) {
            LorroLin.MGPLogger.LogError("CompPresenter createCompInst error: {0} \n {1}", ex.Message, ex.StackTrace);
        }

        return null;
    }

    public static ICompPresenter CreateCompInst(ComponentModel comp, Transform container, WindowType windowType = WindowType.COMMON, List<Transform> recyclers = null) {
        try {
            LorroLin.MGPLogger.LogInfo($"createCompInst {comp.compType} {comp.compStyle} {windowType}");
            // A recycled instance matches on compType and compStyle only, not on window type, and
            // it is taken out of recyclers.
            ICompPresenter compInst = FindRecycledComp(comp, recyclers);
            if (compInst != null) {
                ResetComp(compInst, comp, container);
                return compInst;
            }

            var compConfig = CompConfig.Instance.GetCompConfig(comp.compType, comp.compStyle, windowType);
            if (compConfig != null) {
                LorroLin.MGPLogger.LogInfo("createCompInst prefab " + compConfig.compPrefeb);
                compInst =
                    GameObject.Instantiate(Resources.Load<GameObject>(GlobalDefine.CompPath + compConfig.compPrefeb))
                        .GetComponent<ICompPresenter>();
                ResetComp(compInst, comp, container);
                return compInst;
            }
            else {
                LorroLin.MGPLogger.LogInfo("no comp");
            }
        }
        catch (Exception ex) {
            LorroLin.MGPLogger.LogError("CompPresenter createCompInst error: {0} \n {1}", ex.Message, ex.StackTrace);
        }

        return null;
    }

    /// <summary>
    /// Shared by the recycle and fresh-instance paths. Parenting and the transform reset happen
    /// before SetCompData, so the presenter receives its data already placed under the container.
    /// </summary>
    private static void ResetComp(ICompPresenter compInst, ComponentModel comp, Transform container) {
        var rectTrans = (compInst as MonoBehaviour).GetComponent<RectTransform>();
        rectTrans.SetParent(container);
        rectTrans.localPosition = Vector3.zero;
        rectTrans.localRotation = Quaternion.identity;
        rectTrans.localScale = Vector3.one;
        compInst.SetCompData(comp);
    }

    private static ICompPresenter FindRecycledComp(ComponentModel comp, List<Transform> recyclers) {
        if (recyclers == null || recyclers.Count <= 0) {
            return null;
        }

        // Takes the first transform whose presenter already holds data with the same compType and
        // compStyle. Entries with no presenter or no CompData are skipped.
        var find = recyclers.Find((it) =>
        {
            var compPresenter = it.GetComponent<ICompPresenter>();
            if (compPresenter == null || compPresenter.CompData == null) {
                return false;
            }

            return compPresenter.CompData.compType == comp.compType && compPresenter.CompData.compStyle == comp.compStyle;
        });

        if (find != null) {
            // Reactivates the found object and removes it from the caller's list, so the same
            // instance cannot be handed out twice.
            find.gameObject.SetActive(true);
            recyclers.Remove(find);
            return find.GetComponent<ICompPresenter>();
        }

        return null;
    }
}
