/*
 * Resolution list that uses its first designed item as the template for new items. Init records
 * that item, its parent container and the parent's original size, and finds the scroll and
 * size-fitter components. InstantiateItem and ResetControlMode depend on Init having run first.
 */
using System.Collections.Generic;
using WelvoZa;
using UnityEngine;

public class ResolutionMenu : BaseMenu
{
    public List<RateSetItem> ResolutionItems;
    public List<MediaFileModel> mediaFiles;
    public RateSetItem currentItem;

    private GameObject ItemPrefab;
    private Transform Parent;

    internal UnityEngine.UI.ScrollRect scrollRect;
    internal UnityEngine.UI.ContentSizeFitter sizeFitter;
    private Vector2 parentSizeDelta;

    public override void Init()
    {
        ItemPrefab = ResolutionItems[0].gameObject;
        Parent = ResolutionItems[0].transform.parent;
        parentSizeDelta = Parent.GetComponent<RectTransform>().sizeDelta;

        scrollRect = this.transform.GetComponentInChildren<UnityEngine.UI.ScrollRect>();
        sizeFitter = this.transform.GetComponentInChildren<UnityEngine.UI.ContentSizeFitter>();
    }

    public RateSetItem InstantiateItem()
    {
        GameObject go = GameObject.Instantiate<GameObject>(ItemPrefab);
        go.SetActive(false);
        // The clone starts inactive, and its local position and scale are reset after reparenting;
        // the caller then fills it in and shows it.
        go.transform.SetParent(Parent);

        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<RateSetItem>();
    }

    public override void Release()
    {
    }

    /// <summary>
    /// Method used set scroll controll mode by count these
    /// count of these < 4 without scrollRect and contentsizefitter
    /// count of these > 4 with scrolerect and contentsizefitter avaible
    /// </summary>
    public void ResetControlMode()
    {
        // More than four media files enables scrolling and size fitting. Four or fewer, or a null
        // list, disables both and restores the parent's recorded size. Example: 5 files scroll, 4
        // do not.
        if (this.mediaFiles?.Count > 4)
        {
            if (this.scrollRect != null)
            {
                this.scrollRect.enabled = true;
            }

            if (this.sizeFitter != null)
            {
                this.sizeFitter.enabled = true;
            }
        }
        else
        {
            if (this.scrollRect != null)
            {
                this.scrollRect.enabled = false;
            }

            if (this.sizeFitter != null)
            {
                this.sizeFitter.enabled = false;
            }

            this.Parent.GetComponent<RectTransform>().sizeDelta = this.parentSizeDelta;
        }
    }
}
