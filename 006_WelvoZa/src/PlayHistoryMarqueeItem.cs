/*
 * Binds one play-history entry to a reusable cell. SetData with a window first stores the window
 * and click callback. It then fills the texts, starts the poster load, rewires the listeners and
 * syncs the toggle through RefreshCellView. The cell never keeps selection itself: toggle changes
 * and edit-mode clicks go to the window's OnItemSelect, and RefreshCellView reads the state back
 * with IsSelected. Reset removes the listeners and drops data, window and callback before the cell
 * is reused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 播放历史列表的一条：海报、名称、观看进度；编辑状态下显示勾选框，点击切换勾选，
/// 否则点击播放。勾选状态存放在窗口的待删除列表里，条目复用时按数据重新读取。
/// </summary>
public class PlayHistoryMarqueeItem : CellView
{
    public RawImage Icon;

    public Text nameText;

    public Text progressText;

    public Toggle selectToggle;

    public Button itemButton;

    private PlayHistory data;
    private PlayHistoryWindow window;
    private Action<PlayHistory> onItemClick;

    public override void SetData(PlayHistory data)
    {
        this.data = data;
        if (data == null)
        {
            return;
        }
        if (nameText != null)
        {
            nameText.text = data.contName;
        }
        if (progressText != null)
        {
            progressText.text = GetProgressStr(data.currTime, data.totalTime);
        }
        // Prefers the h5pics low-resolution poster and falls back to the entry's own
        // lowResolutionH when h5pics is null or that field is empty.
        string picture = data.h5pics != null && !string.IsNullOrEmpty(data.h5pics.lowResolutionH) ? data.h5pics.lowResolutionH : data.lowResolutionH;
        if (Icon != null && !string.IsNullOrEmpty(picture))
        {
            PlayHistory requested = data;
            HTTPController.Instance.GetPicture(picture, (Texture2D texture) =>
            {
                // The cell may have been recycled for another entry while the picture loaded.
                if (this != null && this.data == requested)
                {
                    Icon.texture = texture;
                }
            });
        }
    }

    public override void SetData(PlayHistory data, PlayHistoryWindow window, Action<PlayHistory> OnItemClick)
    {
        this.window = window;
        this.onItemClick = OnItemClick;
        SetData(data);
        if (itemButton != null)
        {
            // Removing before adding keeps a cell that is bound again from calling OnClick twice
            // per click.
            itemButton.onClick.RemoveListener(OnClick);
            itemButton.onClick.AddListener(OnClick);
        }
        if (selectToggle != null)
        {
            selectToggle.onValueChanged.RemoveListener(OnSelectChanged);
            selectToggle.onValueChanged.AddListener(OnSelectChanged);
        }
        // Runs after window is stored, since RefreshCellView returns early without a window.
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
        // Any state other than EditorState.DEFAULT counts as editing.
        bool editing = window.Editor != EditorState.DEFAULT;
        selectToggle.gameObject.SetActive(editing);
        // SetIsOnWithoutNotify does not fire OnSelectChanged, so syncing the toggle never writes
        // back into the window; outside editing the toggle is forced off.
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
            // Cleared so a reused cell does not start out checked.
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
                // Flipping isOn fires onValueChanged, which reaches OnItemSelect through
                // OnSelectChanged, so the window is updated exactly once.
                selectToggle.isOn = !selectToggle.isOn;
            }
            else
            {
                // Without a toggle, the window's selection for this entry is flipped directly.
                window.OnItemSelect(data, !window.IsSelected(data));
            }
            return;
        }
        // Outside editing, the click goes to the callback passed to SetData.
        onItemClick?.Invoke(data);
    }

    private void OnSelectChanged(bool isOn)
    {
        window?.OnItemSelect(data, isOn);
    }

    /// <summary>
    /// 例如 currTime 600、totalTime 2400 显示"已观看25%"；没有总时长时按分钟/秒显示
    /// </summary>
    private string GetProgressStr(int currTime, int totalTime)
    {
        if (totalTime > 0)
        {
            // Integer division truncates. For example, currTime 10 of 2400 gives 0, which is shown
            // as 1%, so an entry never reads 0%. A currTime of 2400 or more reads 已看完.
            int percent = Mathf.Clamp(currTime * 100 / totalTime, 0, 100);
            return percent >= 100 ? "已看完" : "已观看" + Mathf.Max(percent, 1) + "%";
        }
        // Without a total time, 45 shows 45 seconds and 150 shows 2 minutes, because 150 / 60
        // truncates.
        if (currTime < 60)
        {
            return "已观看" + currTime + "秒";
        }
        return "已观看" + (currTime / 60) + "分钟";
    }
}
