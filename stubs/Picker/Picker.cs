// Replacement for uGUI Picker (namespace Picker): the bases the project's picker files build on. A Picker
// makes one item per parameter under its layout and keeps a selected index; the layout places its children
// in a column (or row) centred on the selected item; SyncGraphic mirrors another graphic and ZoomItemEffect
// ties a graphic to its mirror. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Picker
{
    [Serializable] public class StringList : List<string> { }

    [RequireComponent(typeof(RectTransform))]
    public class PickerItem : UIBehaviour
    {
        public RectTransform rectTransform => transform as RectTransform;
    }

    [RequireComponent(typeof(RectTransform))]
    public class PickerLayoutGroup : UIBehaviour
    {
        public RectTransform.Axis axis = RectTransform.Axis.Vertical;
        public float itemSize = 100f;
        public float spacing;
        public float scrollPosition;

        // Places each active child along the axis; the child at scrollPosition sits at the centre.
        public void SetLayout()
        {
            int a = (int)axis, index = 0;
            float step = (itemSize + spacing) * (axis == RectTransform.Axis.Vertical ? -1f : 1f);
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf || !(child is RectTransform rt)) continue;
                float at = (index++ - scrollPosition) * step;
                rt.anchoredPosition = a == 0 ? new Vector2(at, 0f) : new Vector2(0f, at);
            }
        }

        protected override void OnEnable() { base.OnEnable(); SetLayout(); }
    }

    public abstract class Picker<TItem, TParam, TList> : UIBehaviour
        where TItem : PickerItem
        where TList : IList<TParam>, new()
    {
        public TItem itemSource;
        public PickerLayoutGroup layout;
        public TList parameterList = new TList();
        public event Action<int> onSelectItem;

        private readonly List<TItem> items = new List<TItem>();
        private int selected;

        public IReadOnlyList<TItem> Items => items;
        public int SelectedItemIndex { get => selected; set => Select(value); }
        public TParam SelectedParameter => parameterList != null && selected < parameterList.Count ? parameterList[selected] : default;

        protected override void Start()
        {
            base.Start();
            if (items.Count == 0) Rebuild();
        }

        // Replaces the items with one copy of itemSource per parameter.
        public void Rebuild()
        {
            foreach (TItem item in items) if (item != null) { item.gameObject.SetActive(false); Destroy(item.gameObject); }
            items.Clear();
            if (itemSource != null && parameterList != null)
            {
                Transform parent = layout != null ? layout.transform : transform;
                foreach (TParam param in parameterList)
                {
                    TItem item = Instantiate(itemSource, parent);
                    item.gameObject.SetActive(true);
                    SetParameter(item, param);
                    items.Add(item);
                }
            }
            selected = Mathf.Clamp(selected, 0, Math.Max(0, items.Count - 1));
            UpdateLayout();
        }

        // Selects the item at index (clamped to the items); a change raises onSelectItem.
        public void Select(int index)
        {
            index = Mathf.Clamp(index, 0, Math.Max(0, (parameterList?.Count ?? 0) - 1));
            bool changed = index != selected;
            selected = index;
            UpdateLayout();
            if (changed) onSelectItem?.Invoke(selected);
        }

        public void SelectNext() => Select(selected + 1);
        public void SelectPrevious() => Select(selected - 1);

        private void UpdateLayout()
        {
            if (layout == null) return;
            layout.scrollPosition = selected;
            layout.SetLayout();
        }

        protected abstract void SetParameter(TItem item, TParam param);
    }

    // A copy of another graphic (e.g. drawn on a zoom layer): takes its colour, material and raycast flag
    // at Setup and keeps the colour in step every frame.
    public class SyncGraphic : MaskableGraphic
    {
        public Graphic source;

        public void Setup(Graphic graphic)
        {
            source = graphic;
            if (graphic == null) return;
            color = graphic.color;
            material = graphic.material;
            raycastTarget = false;
            if (rectTransform != null && graphic.rectTransform != null)
            {
                rectTransform.sizeDelta = graphic.rectTransform.sizeDelta;
                rectTransform.position = graphic.rectTransform.position;
            }
        }

        protected virtual void LateUpdate()
        {
            if (source != null) color = source.color;
        }
    }

    // Sits on a source graphic and links it to the SyncGraphic that shows its zoomed copy.
    [DisallowMultipleComponent]
    public class ZoomItemEffect : UIBehaviour
    {
        public Graphic graphic;
        public SyncGraphic syncGraphic;

        public void Setup(Graphic source, SyncGraphic sync)
        {
            graphic = source;
            syncGraphic = sync;
        }
    }
}
