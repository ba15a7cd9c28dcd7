/*
 * Slides a list of buttons in and out horizontally with DOTween. Awake records each button's
 * starting anchored position and hooks its click. Opening tweens every active button's X to 0 with
 * staggered durations, and closing either tweens or snaps each active button back to its recorded
 * position. The A, D and Space keys trigger open, animated close and instant close from Update.
 */
using System;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RaldaVioButtonPanelAnimation : MonoBehaviour
{
       
    public List<Action> actions = new List<Action>();

    public List<Button> buttons;

    public AnimationCurve animationCurve;
    
    /// <summary>
    /// Indexed in step with buttons and filled once in Awake, so buttons must not be added to or
    /// reordered in that list after Awake.
    /// </summary>
    private List<Vector2> startPosList = new List<Vector2>();

    void Awake()
    {
        
        for (int i = 0; i < buttons.Count; i++)
        {
            startPosList.Add(buttons[i].GetComponent<RectTransform>().anchoredPosition); 
            ButtonRegisterclickevent(i, buttons[i]);
        }
    }

    /// <summary>
    /// 打开吉祥物按钮面板      
    /// </summary>
    /// <param name="startMoveTime">多久之后开始移动   单位s</param>
    /// <param name="fistItemMoveTime">第一个按钮移动多久</param>
    public void OpenRaldaVioButtonPanel(float startMoveTime = 0f,float fistItemMoveTime = 0.4f)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].gameObject.activeSelf)
            {
                // Each later button takes 0.04 s longer: with the default 0.4 s, button i = 2
                // takes 0.48 s. Inactive buttons still count toward i.
                var currentTime = fistItemMoveTime + i*0.04f;
                // Only X moves and every button shares the same delay, so the stagger comes from
                // the durations alone.
                buttons[i].GetComponent<RectTransform>().DOAnchorPosX(0, currentTime).SetEase(animationCurve).SetDelay(startMoveTime);    
            }
        }
    }

    /// <summary>
    /// 播放面板关闭动画
    /// </summary>
    public void PlayACloseRaldaVioButtonPanelAnimation()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].gameObject.activeSelf)
            {
                // Both axes return to the recorded start over 0.4 s, with the default ease rather
                // than animationCurve.
                buttons[i].GetComponent<RectTransform>().DOAnchorPos(startPosList[i], 0.4f);    
            }
        }
    }

    /// <summary>
    /// 立刻关闭吉祥物面板
    /// </summary>
    public void ImmediatelyCloseRaldaVioButtonPanel()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].gameObject.activeSelf)
            {
                // Sets the position directly, with no tween.
                buttons[i].GetComponent<RectTransform>().anchoredPosition = startPosList[i];      
            }
        }
    }
    
    /// <summary>
    /// 给buttons注册点击事件
    /// </summary>
    /// <param name="index"></param>
    /// <param name="btn"></param>
    private void ButtonRegisterclickevent(int index, Button btn)
    {
        // The lambda captures the index parameter, so each button reports its own position in the
        // list.
        btn.onClick.AddListener(()=>ButtonItemClick(index));
    }

    private void ButtonItemClick(int indx)
    {
        // A click only logs the index as text.
        LorroLin.MGPLogger.LogInfo(indx.ToString());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            OpenRaldaVioButtonPanel(0f,0.4f);
        }
        
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayACloseRaldaVioButtonPanelAnimation();
        }
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ImmediatelyCloseRaldaVioButtonPanel();
        }
    }

    private void OnDestroy()
    {
        // RemoveAllListeners also drops any listeners added to these buttons elsewhere.
        for (int i = 0; i < buttons.Count; i++)
         buttons[i].onClick.RemoveAllListeners();
    }
}
