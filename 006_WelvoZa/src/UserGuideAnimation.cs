/*
 * Runs a guide sequence each time the object is enabled. The rotate prompt shows with a localized
 * talk line, a frame animation plays once through SpriteList, and then the swipe prompt and its
 * talk bubble replace the rotate prompt. Disabling makes the mascot clickable again, closes it,
 * resets the button group and stops the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

public class UserGuideAnimation : MonoBehaviour
{
    /// <summary>
    /// 图片
    /// </summary>
    public List<Sprite> SpriteList;
    /// <summary>
    /// UI
    /// </summary>
    public Image        ImageTex;
    /// <summary>
    /// 上下滑动的UI
    /// </summary>
    public GameObject UpDownUI;
    /// <summary>
    /// 旋转屏幕的UI
    /// </summary>
    public GameObject XuanzhuanUI;
    /// <summary>
    /// 上下滑动的对话气泡
    /// </summary>
    public RaldaVioTalkDialogTalkAnimation UpDownTalkObj;
    
    private void OnEnable()
    {
        UpDownUI.SetActive(false);
        XuanzhuanUI.SetActive(true);
        StartLoadingAnimation();
        SingletonSuperMono<UserGuideManager>.Instance.UIObjTalkText.OpenRaldaVioTalkDialog(LocalizationTextManager.GetInstance().Get("9"),1f);
    }

    /// <summary>
    /// 启动加载动画
    /// </summary>
    public void StartLoadingAnimation()
    {
        StartCoroutine(LoadAnimation());
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadAnimation()
    {
        // SpriteList must hold at least one sprite; the index stops at the last one.
        int _picCount = SpriteList.Count;
        var currentIndex = 0;
        yield return new WaitForSeconds(2f);
        // After a 2 s pause, frames advance every 0.08 s starting from index 1, so the first
        // sprite is never set here. With 10 sprites the loop runs 9 times, about 0.72 s.
        do
        {
            if (currentIndex < _picCount - 1)
            {
                ++currentIndex;
            }
            ImageTex.sprite = SpriteList[currentIndex];
            yield return new WaitForSeconds(0.08f);
        } while (ImageTex.sprite != SpriteList[_picCount - 1]);
        // Holds the last frame for 1 s before swapping the prompts.
        yield return new WaitForSeconds(1f);
        UpDownUI.SetActive(true);
        UpDownTalkObj.OpenRaldaVioTalkDialog("上下滑动屏幕，还可以快速切换节目哦～",0.5f);
        XuanzhuanUI.SetActive(false);
    }

    private void OnDisable()
    {
        SingletonSuperMono<UserGuideManager>.Instance.raldavioManager.raldavioCanClick = true;
        SingletonSuperMono<UserGuideManager>.Instance.raldavioManager.OnCloseRaldavio();
        UpDownUI.SetActive(false);
        XuanzhuanUI.SetActive(true);
        SingletonSuperMono<UserGuideManager>.Instance.ResetRaldavioButtonGroup();
        // Stops the sequence, so the next enable starts it from the beginning.
        StopAllCoroutines();
    }

}
