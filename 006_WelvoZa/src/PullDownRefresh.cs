/*
 * Watches the attached EnhancedScroller for a pull-down past a threshold during a drag, shows a
 * frame animation, and on release invokes PullDownRefreshData after delayTime seconds. Start
 * subscribes to the scroll event, the drag handlers toggle the dragging flag, the scroll callback
 * arms pullToRefresh, and OnEndDrag consumes it. OnDestroy stops any pending delay and
 * unsubscribes.
 */
using IxvoRa.Class;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EnhancedUI.EnhancedScroller.EnhancedScroller))]
public class PullDownRefresh : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    #region 下拉刷新体
    /// <summary>
    /// Measured against the content's anchored y, so 100 arms refresh once y reaches -100 or lower.
    /// </summary>
    public float pullDownThreshold = 100;
    /// <summary>
    /// 激活下拉刷新时延时刷新点，秒单位，
    /// 后续激活动画配合fps推算。
    /// </summary>
    public float delayTime = 0.5f;
    private bool dragging = false;
    private bool pullToRefresh = false;

    public Action PullDownRefreshData { get; set; }

    private Coroutine coroutine;
    private EnhancedUI.EnhancedScroller.EnhancedScroller scroller;

    public FrameAnimationForImage FrameAnimation;
    #endregion
    #region 生命周期
    private void Start()
    {
        scroller = GetComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
        scroller.scrollerScrolled += ScrollerScrolled;
    }

    private void ScrollerScrolled(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, Vector2 val, float scrollPosition)
    {
        // Y是负数，与阈值的相反数比较
        var relative = scroller.ScrollRect.content.anchoredPosition.y <= -pullDownThreshold;
        // Requiring dragging means inertial scrolling after release cannot arm a refresh.
        if (dragging && relative)
        {
            pullToRefresh = true;
            if (FrameAnimation)
            {
                FrameAnimation?.gameObject.SetActive(true);
                if (FrameAnimation.IsPlaying == false)
                {
                    FrameAnimation.Play();
                }
            }
        }
    }

    public void OnBeginDrag(PointerEventData data)
    {
        dragging = true;
    }

    public void OnEndDrag(PointerEventData data)
    {
        dragging = false;
        if (pullToRefresh)
        {
            // The delay runs through StaticCoroutine rather than this component, which is why
            // OnDestroy stops it explicitly.
            coroutine = StaticCoroutine.StartCoroutine(FakeDelay());
            pullToRefresh = false;
            // The animation is hidden on release, before the delayed callback runs.
            FrameAnimation?.gameObject.SetActive(false);
        }
    }

    IEnumerator FakeDelay()
    {
        yield return new WaitForSeconds(delayTime);
        PullDownRefreshData?.Invoke();
    }

    private void OnDestroy()
    {
        if (coroutine != null)
        {
            StaticCoroutine.StopCoroutine(coroutine);
        }
        if (scroller != null && scroller.scrollerScrolled != null)
        {
            scroller.scrollerScrolled -= ScrollerScrolled;
        }
    }
    #endregion
}
