/*
 * Binds one favourites entry to a recycled scroller cell. SetData stores the entry, window and
 * click callback, requests the poster, wires the button and toggle, and then calls RefreshCellView
 * to match the checkbox to the window's edit state and selection. A click toggles selection
 * through the window while editing, and otherwise invokes the play callback. Reset clears all of
 * this before the cell is recycled, so a stale entry gets no late poster or click.
 */
using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收藏列表的一条：海报和名称；编辑状态下显示勾选框，点击切换勾选，否则点击播放。
/// 勾选状态存放在窗口的待删除列表里，条目复用时按数据重新读取。
/// </summary>
public class CollectMarqueeItem : EnhancedScrollerCellView
{
    public RawImage Icon;

    public Text nameText;

    public Toggle selectToggle;

    public Button itemButton;

    private CollectHistory data;
    private CollectHistoryWindow window;
    private Action<CollectHistory> onItemClick;

    public void SetData(CollectHistory data, CollectHistoryWindow window, Action<CollectHistory> OnItemClick)
    {
        this.data = data;
        this.window = window;
        this.onItemClick = OnItemClick;
        if (data == null)
        {
            // With null data nothing is drawn, wired or refreshed; the fields still hold null.
            return;
        }
        if (nameText != null)
        {
            nameText.text = data.contName;
        }
        // The h5pics low-resolution picture wins when present; the entry's own lowResolutionH is
        // the fallback.
        string picture = data.h5pics != null && !string.IsNullOrEmpty(data.h5pics.lowResolutionH) ? data.h5pics.lowResolutionH : data.lowResolutionH;
        if (Icon != null && !string.IsNullOrEmpty(picture))
        {
            // Captured so the callback compares against the entry this request was made for.
            CollectHistory requested = data;
            HTTPController.Instance.GetPicture(picture, (Texture2D texture) =>
            {
                // The cell may have been recycled for another entry while the picture loaded.
                if (this != null && this.data == requested)
                {
                    Icon.texture = texture;
                }
            });
        }
        if (itemButton != null)
        {
            // Removing before adding keeps exactly one OnClick listener however often the cell is
            // rebound.
            itemButton.onClick.RemoveListener(OnClick);
            itemButton.onClick.AddListener(OnClick);
        }
        if (selectToggle != null)
        {
            selectToggle.onValueChanged.RemoveListener(OnSelectChanged);
            selectToggle.onValueChanged.AddListener(OnSelectChanged);
        }
        RefreshCellView();
    }

    /// <summary>
    /// 按窗口的编辑状态显示勾选框，并按窗口的待删除列表设置勾选
    /// </summary>
    public override void RefreshCellView()
    {
        if (selectToggle == null || window == null)
        {
            return;
        }
        bool editing = window.Editor != EditorState.DEFAULT;
        selectToggle.gameObject.SetActive(editing);
        // SetIsOnWithoutNotify keeps OnSelectChanged from firing, so redrawing never echoes back
        // into the window's selection.
        selectToggle.SetIsOnWithoutNotify(editing && window.IsSelected(data));
    }

    /// <summary>
    /// 回收前清掉数据和回调
    /// </summary>
    public void Reset()
    {
        if (itemButton != null)
        {
            itemButton.onClick.RemoveListener(OnClick);
        }
        if (selectToggle != null)
        {
            selectToggle.onValueChanged.RemoveListener(OnSelectChanged);
            selectToggle.SetIsOnWithoutNotify(false);
        }
        if (Icon != null)
        {
            Icon.texture = null;
        }
        data = null;
        window = null;
        onItemClick = null;
    }

    private void OnClick()
    {
        if (data == null)
        {
            return;
        }
        if (window != null && window.Editor != EditorState.DEFAULT)
        {
            if (selectToggle != null)
            {
                // Flipping isOn fires OnSelectChanged, which reports to the window; without a
                // toggle the window is told directly.
                selectToggle.isOn = !selectToggle.isOn;
            }
            else
            {
                window.OnItemSelect(data, !window.IsSelected(data));
            }
            return;
        }
        onItemClick?.Invoke(data);
    }

    private void OnSelectChanged(bool isOn)
    {
        window?.OnItemSelect(data, isOn);
    }
}
