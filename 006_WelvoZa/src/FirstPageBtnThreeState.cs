/*
 * Adds a hover effect to a button. On pointer enter it shows an optional background and scales the
 * target by SelectScale. It can also move the target along local Z. Each change is a 0.5-second
 * DOTween tween. On exit it tweens back to the scale and Z recorded in Awake. OnDisable kills the
 * tweens and snaps the target back, so a button hidden mid-hover returns at rest. The enter and
 * exit callbacks fire before the isInteractable check, so listeners hear about the pointer even
 * when the effect is turned off.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 按钮状态管理
/// 只用于首页的三个0级按钮
/// </summary>
[DisallowMultipleComponent]
public class FirstPageBtnThreeState:MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [Header("头瞄是否需要移动")]
    public bool isMove;
    /// <summary>
    /// Z轴位移距离
    /// </summary>
    [Header("Z轴位移距离")]
    public float movePos_Z = -20;


    /// <summary>
    /// 背景Image
    /// </summary>
    [Header("背景图")]
    public GameObject bgImage;
    /// <summary>
    /// 存在背景图的和不存在背景图的开关
    /// </summary>
    [Header("是否存在背景图的控制显隐效果")]
    public bool SettingBackground = true;
    /// <summary>
    /// 缩放比例
    /// </summary>
    [Range(0,2)]
    [Header("缩放大小")]
    public float SelectScale = 1.1f;
    public Vector3 localPos;
    Vector3 localscale=Vector3.one;
    public bool isInteractable = true;
    Selectable _selectable;
    public Transform MoveTarget;
    public Action PointEnterCallBack;
    public Action PointExitCallBack;
    /// <summary>
    /// Records the rest position and scale of the target, which defaults to this transform.
    /// OnPointerEnter calls the cached Selectable, so one must sit on the same object.
    /// </summary>
    private void Awake()
    {
        _selectable = GetComponent<Selectable>();
        if (MoveTarget == null)
            MoveTarget = transform;
        localPos = MoveTarget.localPosition;
        localscale = MoveTarget.localScale;
    }
    void Start()
    {
       
        // When SettingBackground is set, the background starts hidden and only shows while
        // hovered.
        if (bgImage!=null && SettingBackground)
        {
         
            bgImage?.SetActive(false);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        PointEnterCallBack?.Invoke();
        if (!isInteractable)
            return;
        if (_selectable.IsInteractable())
        {
            if (bgImage!=null && SettingBackground)
            {
                bgImage?.SetActive(true);
            }

            if (isMove)
            {
              MoveTarget.DOLocalMoveZ(movePos_Z, 0.5f);
            }
            // Example: a rest scale of (1,1,1) with SelectScale 1.1 tweens to (1.1,1.1,1.1) over
            // half a second.
            MoveTarget.DOScale(localscale * SelectScale, 0.5f);


        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        PointExitCallBack?.Invoke();

        if (!isInteractable)
            return;
        if (bgImage != null && SettingBackground)
        {

            bgImage.SetActive(false);
        }

        MoveTarget.DOScale(localscale, 0.5f);
        if (isMove)
        {
            MoveTarget.DOLocalMoveZ(localPos.z, 0.5f);
        }
        else
        {
            PointExitCallBack?.Invoke();
        }
      

    }
  
    private void OnDisable()
    {
        if (!isInteractable)
            return;
        if (bgImage != null && SettingBackground)
        {

            bgImage.SetActive(false);
        }
        DOTween.Kill(MoveTarget);
        // Snapping straight to the recorded values replaces the exit tween that never ran because
        // the object was disabled.
        MoveTarget.localScale = localscale;
        if (isMove)
        {
          DOTween.Kill(transform);
          MoveTarget.localPosition = localPos;
        }
        PointExitCallBack?.Invoke();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
