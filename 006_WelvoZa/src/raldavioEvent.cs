/*
 * Exposes public hooks for stages of the raldavio jump, guide, rotate and up-down sequence, each
 * forwarding to an optional Action and some playing a named sound. CanClick gates the button
 * listener: the jump-out start and the audio methods for opening, rotation and guide end clear it,
 * and the jump-out end sets it again. The button is moved between x -350 after jumping back and x
 * -150 after jumping out. An idle wait coroutine can freeze the animator for 30 seconds, and a
 * click resumes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class raldavioEvent : MonoBehaviour, IPointerDownHandler
{
    public Action GuideOverAction; ////开场白结束
    public Action JumpOutOverAction;////跳出结束
    public Action JumpBackOverAction; ////跳回结束
    public Action RotateOverAction; ////旋转
    public Button xijaingButton;
    public Action JumpOutStartAction;
    public Action UpdownGuideOverAction; ////上下指引结束
    public Action RaldavioClick;
    /// <summary>
    /// Starts true; only SetClickTrue and SetClickFalse change it.
    /// </summary>
    private bool CanClick = true;
    public Animator raldavioAnimator;
    AnimatorStateInfo StateInfo;
    void Start()
    {
        xijaingButton.onClick.AddListener(() =>
        {
            Debug.Log("zz click "+ CanClick);
            if (RaldavioClick!=null&&CanClick)
            {

                // Speed is reset to 1 before RaldavioClick, so a click during the idle pause
                // resumes the animator.
                raldavioAnimator.speed = 1;
                RaldavioClick.Invoke();
            }
        });
    }

    public void YindaoOverEvent()////引导结束
    {
        if (GuideOverAction!=null)
        {
            Debug.Log("zz yindaojiesu");
            GuideOverAction.Invoke();
        }
    }
    public void TiaochuquOverEvent()/////跳出区结束
    {
        if (JumpBackOverAction != null)
        {
            Debug.Log("zz tiaochuquOver");
            JumpBackOverAction.Invoke();
        }
        
        // After jumping back the button returns to x -350; this fires JumpBackOverAction, not
        // JumpOutOverAction.
        this.xijaingButton.gameObject.transform.localPosition = new Vector3(-350, -320, 0);
    }

    public void TiaochulaiStartEvent()//跳出来开始
    {
        SetClickFalse();
        if (JumpOutStartAction != null)
        {
            JumpOutStartAction.Invoke();
        }
        StopCoroutine(DelayPlayDaiji());
    }
    public void TiaochulaiOverEvent()/////跳出来结束
    {
        if (JumpOutOverAction != null)
        {
            Debug.Log("zz TiaochulaiOverEvent");
            JumpOutOverAction.Invoke();
        }
        // After jumping out the button sits at x -150 and clicks are allowed again.
        this.xijaingButton.gameObject.transform.localPosition = new Vector3(-150, -320, 0);
        SetClickTrue();
    }

    public void XuanzhuanOverEvent()/////旋转结束
    { 
        if (RotateOverAction!=null)
        {
            RotateOverAction.Invoke();
        }
    }

    public void UpDownStartEvent()
    {
        SingletonSuperMono<AudioManager>.Instance.PlaySound("updown");
    } public void UpDownOverEvent()////上下指引结束
    {
        if (UpdownGuideOverAction!=null)
        {
            UpdownGuideOverAction.Invoke();
        }
    }

    public void DaijiEndEvent()
    {
        StartCoroutine(DelayPlayDaiji());
    }

    /// <summary>
    /// 回收小匠动作待机，每隔30秒进行一次
    /// </summary>
    IEnumerator DelayPlayDaiji()
    {
        // Only layer 0 is checked; if it is not in the huishoudaiji state the coroutine ends at
        // once and speed is left as it was.
        StateInfo = this.raldavioAnimator.GetCurrentAnimatorStateInfo(0);
        if (StateInfo.IsName("huishoudaiji"))
        {
            this.raldavioAnimator.speed = 0;
            // The animator is frozen at speed 0 for 30 seconds, then set back to 1.
            yield return new WaitForSeconds(30);
            this.raldavioAnimator.speed = 1;
        }
    }
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
    }

    public void SetClickFalse()
    {
        
        CanClick = false;
    }
    public void SetClickTrue()
    {
        CanClick = true;
    }

    public void KaichangbaiAudio()
    {
        StopCoroutine(DelayPlayDaiji());
        this.SetClickFalse();
        SingletonSuperMono<AudioManager>.Instance.PlaySound("kaichangbai");
    }
    public void XuanzhuanAudio()
    {
        this.SetClickFalse();
        SingletonSuperMono<AudioManager>.Instance.PlaySound("xuanzhuan");
        
    }
    public void YindaojiesuAudio()
    {
        this.SetClickFalse();
        SingletonSuperMono<AudioManager>.Instance.PlaySound("yindaojiesu");
    }    public void VRyindaoAudio()
    {
        SingletonSuperMono<AudioManager>.Instance.PlaySound("VRyindao");
    }
    public void ZuoshenmeAudio()
    {
        SingletonSuperMono<AudioManager>.Instance.PlaySound("zuoshenme");
    }


    private void OnDestroy()
    {
        // Removes every listener on the button, including any added outside Start.
        this.xijaingButton.onClick.RemoveAllListeners();
    }
}
