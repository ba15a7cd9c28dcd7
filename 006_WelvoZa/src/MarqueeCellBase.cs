/*
 * A cell sits at one of three local positions: zero in front, or one spacing to the left or right.
 * Each placement, slide or exit method sets the front flag, the position and the user-visible hint
 * together. Slides and exits are DOTween moves that first kill any running tween on the transform.
 * A slide finishes by calling an OnSlidedTo hook, and an exit finishes by destroying the object.
 * Subclasses react through those virtual hooks and OnUserVisible.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 轮播 Cell 基类: MarqueeGroup 把 Cell 放在左、前、右三个位置，翻页时调用 Marquee* 做滑动动画，
/// 离开两侧时调用 Disappear*。用户可见状态 (SetUserVisibleHint) 变化时回调 OnUserVisible。
/// 默认是横向轮播：左右两侧的 Cell 并排显示在前面 Cell 的两边。
/// </summary>
public class MarqueeCellBase : MonoBehaviour
{
    /// <summary>
    /// 滑动动画时长(秒)
    /// </summary>
    public float animationTime = 0.3f;

    /// <summary>
    /// 左右两侧 Cell 与前面 Cell 的间距，0 时取 Cell 自身宽度
    /// </summary>
    public float marqueeSpacing = 0;

    /// <summary>
    /// 该 Cell 在轮播中的页序号，由创建它的一方设置
    /// </summary>
    public int Index { get; set; }

    private bool isInFront;

    /// <summary>
    /// Starts true, so a freshly enabled cell reports itself visible in OnEnable until it is placed
    /// at a side.
    /// </summary>
    private bool userVisibleHint = true;

    protected bool isDestroyed
    {
        // Unity's overloaded == makes this true once the object is destroyed, even though the C#
        // reference still exists.
        get { return this == null; }
    }

    public float GetAnimationTime()
    {
        return animationTime;
    }

    /// <summary>
    /// 当前是否在前面(正中)的位置
    /// </summary>
    public bool IsInFront()
    {
        return isInFront;
    }

    #region 位置
    protected Vector3 GetFrontPosition()
    {
        return Vector3.zero;
    }

    protected Vector3 GetLeftPosition()
    {
        return new Vector3(-GetSpacing(), 0, 0);
    }

    protected Vector3 GetRightPosition()
    {
        return new Vector3(GetSpacing(), 0, 0);
    }

    /// <summary>
    /// Example: with marqueeSpacing 0 and a RectTransform 720 wide, the sides sit at x = -720 and x
    /// = 720. With no RectTransform the spacing is 0, and all three positions coincide.
    /// </summary>
    private float GetSpacing()
    {
        if (marqueeSpacing > 0)
        {
            return marqueeSpacing;
        }

        RectTransform rectTransform = transform as RectTransform;
        if (rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }

        return rectTransform != null ? rectTransform.rect.width : 0;
    }
    #endregion

    #region 放置 (无动画)
    public virtual void DisplayLeft()
    {
        // Placement is instant. The object is activated before the hint is set, so OnUserVisible
        // fires on an active object.
        isInFront = false;
        gameObject.SetActive(true);
        transform.localPosition = GetLeftPosition();
        SetUserVisibleHint(false);
    }

    public virtual void DisplayRight()
    {
        isInFront = false;
        gameObject.SetActive(true);
        transform.localPosition = GetRightPosition();
        SetUserVisibleHint(false);
    }

    public virtual void DisplayFront()
    {
        isInFront = true;
        gameObject.SetActive(true);
        transform.localPosition = GetFrontPosition();
        SetUserVisibleHint(true);
        // OnSlidedToFront runs immediately here; a slide to the front calls the same hook only
        // when its tween ends.
        OnSlidedToFront();
    }
    #endregion

    #region 离开 (滑出后销毁)
    public virtual void DisappearLeft()
    {
        isInFront = false;
        SetUserVisibleHint(false);
        transform.DOKill();
        // The exit target is twice the side offset, one full spacing beyond the side slot, so the
        // cell slides out before it is destroyed. The this != null check skips Destroy if the cell
        // was already destroyed during the tween.
        transform.DOLocalMove(GetLeftPosition() * 2, animationTime).OnComplete(() =>
        {
            if (this != null)
            {
                Destroy(gameObject);
            }
        });
    }

    public virtual void DisappearRight()
    {
        isInFront = false;
        SetUserVisibleHint(false);
        transform.DOKill();
        transform.DOLocalMove(GetRightPosition() * 2, animationTime).OnComplete(() =>
        {
            if (this != null)
            {
                Destroy(gameObject);
            }
        });
    }
    #endregion

    #region 滑动
    public virtual void MarqueeFrontToLeft()
    {
        isInFront = false;
        SetUserVisibleHint(false);
        SlideTo(GetLeftPosition(), OnSlidedToLeft);
    }

    public virtual void MarqueeFrontToRight()
    {
        isInFront = false;
        SetUserVisibleHint(false);
        SlideTo(GetRightPosition(), OnSlidedToRight);
    }

    public virtual void MarqueeLeftToFront()
    {
        isInFront = true;
        gameObject.SetActive(true);
        // Unlike the side slides, the hint is set after the slide starts. OnUserVisible(true)
        // therefore fires as the move begins, while OnSlidedToFront waits for the tween to end.
        SlideTo(GetFrontPosition(), OnSlidedToFront);
        SetUserVisibleHint(true);
    }

    public virtual void MarqueeRightToFront()
    {
        isInFront = true;
        gameObject.SetActive(true);
        SlideTo(GetFrontPosition(), OnSlidedToFront);
        SetUserVisibleHint(true);
    }

    private void SlideTo(Vector3 position, System.Action onSlided)
    {
        // DOKill stops an unfinished move on this transform without running its completion, so
        // rapid page turns do not fire stale hooks. The new move starts from wherever the cell is
        // now.
        transform.DOKill();
        transform.DOLocalMove(position, animationTime).OnComplete(() =>
        {
            if (this != null)
            {
                onSlided();
            }
        });
    }

    /// <summary>
    /// 滑到前面(或 DisplayFront)之后
    /// </summary>
    protected virtual void OnSlidedToFront()
    {
    }

    /// <summary>
    /// 从前面滑到左侧之后
    /// </summary>
    protected virtual void OnSlidedToLeft()
    {
    }

    /// <summary>
    /// 从前面滑到右侧之后
    /// </summary>
    protected virtual void OnSlidedToRight()
    {
    }
    #endregion

    #region 用户可见
    /// <summary>
    /// 设置 Cell 是否对用户可见(在前面)；状态改变时回调 OnUserVisible
    /// </summary>
    public void SetUserVisibleHint(bool isVisibleToUser)
    {
        // Only changes are reported; setting the same value twice does nothing. When the object is
        // inactive, the flag still changes but no callback fires; OnEnable later reports it only
        // if the flag is true.
        if (userVisibleHint == isVisibleToUser)
        {
            return;
        }

        userVisibleHint = isVisibleToUser;
        if (isActiveAndEnabled)
        {
            OnUserVisible(isVisibleToUser);
        }
    }

    /// <summary>
    /// 可见标记为真且物体处于激活状态
    /// </summary>
    public bool IsUserVisible()
    {
        return userVisibleHint && isActiveAndEnabled;
    }

    protected virtual void OnEnable()
    {
        // Enable and disable forward to OnUserVisible only while the hint is true, so a side cell
        // stays silent when it is activated or deactivated.
        if (userVisibleHint)
        {
            OnUserVisible(true);
        }
    }

    protected virtual void OnDisable()
    {
        if (userVisibleHint)
        {
            OnUserVisible(false);
        }
    }

    /// <summary>
    /// 用户可见状态改变: activeChange 为真表示变为可见
    /// </summary>
    protected virtual void OnUserVisible(bool activeChange)
    {
    }

    /// <summary>
    /// 曝光统计，由可曝光的子类实现
    /// </summary>
    public virtual void Expose(int pvTag)
    {
    }
    #endregion
}
