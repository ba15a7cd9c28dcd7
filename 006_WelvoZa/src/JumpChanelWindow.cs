/*
 * Shows a scrollable, slide-in list of jump targets taken from the channel window business
 * manager's ComponentJumpData, two per row. Enabling the object wires the close buttons and scroll
 * listener, cancels leftover coroutines and starts ReadyReloadData. That coroutine rebuilds the
 * rows, sizes the content and slides the view up from below. Scrolling briefly shows the vertical
 * scrollbar handle, and DelayCheck fades it out once scrolling stops. Closing invokes CloseWindow
 * and deactivates the object, whose OnDisable removes the listeners and shows GP_Xi again.
 */
using DG.Tweening;
using IxvoRa.Class;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JumpChanelWindow : MonoBehaviour
{
    public Button BgCloseJumpButton;
    public Button CloseJumpButton;
    public ScrollRect scroller;
    public JumpChanelWindowCell jumpChanelWindowCell;

    /// <summary>
    /// Compared with the y of each scroll change so that callbacks where y has not moved are
    /// ignored; updated on every real change.
    /// </summary>
    private float scrollerViewHandle;
    private List<JumpChanelTitleData> jumpChanelTitleDatas = new List<JumpChanelTitleData>();
    /// <summary>
    /// Countdown that DelayCheck lowers; each scroll event refills it, which keeps the handle
    /// visible.
    /// </summary>
    private float appearTime;
    private Coroutine m_delayHideHandle;
    private Coroutine coroutine;

    public Action CloseWindow;
    public GameObject GP_Xi;
    private void OnEnable()
    {
        // GP_Xi is hidden while this window is open and shown again in OnDisable.
        if (GP_Xi !=null)
        {
            GP_Xi.SetActive(false);
        }
        BgCloseJumpButton.onClick.AddListener(CloseJumpChanelWindow);
        CloseJumpButton.onClick.AddListener(CloseJumpChanelWindow);
        scrollerViewHandle = scroller.verticalScrollbar.targetGraphic.rectTransform.anchoredPosition.y;
        scroller.onValueChanged.AddListener(WhenLormeroPrivacyProtocolScrollViewDrag);
        if (m_delayHideHandle != null)
        {
            StopCoroutine(m_delayHideHandle);
            m_delayHideHandle = null;
        }

        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

        // Runs through StaticCoroutine rather than on this behaviour.
        coroutine = StaticCoroutine.StartCoroutine(ReadyReloadData());
    }

    private void OnDisable()
    {
        if (GP_Xi !=null)
        {
            GP_Xi.SetActive(true);
        }
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        BgCloseJumpButton.onClick.RemoveListener(CloseJumpChanelWindow);
        CloseJumpButton.onClick.RemoveListener(CloseJumpChanelWindow);
        scroller.onValueChanged.RemoveListener(WhenLormeroPrivacyProtocolScrollViewDrag);
    }
    
    IEnumerator ReadyReloadData()
    {
        // Old rows are removed first; the zero-second wait then yields before the content is
        // repositioned and refilled.
        UiTools.CleanChild(scroller.content);
        yield return new WaitForSeconds(0f);
        scroller.GetComponent<ScrollRect>().content.anchoredPosition3D = Vector3.zero;
        int num = GetNumberOfCells();
        
        //重设content的高度
        GridLayoutGroup glayout = scroller.content.GetComponent<GridLayoutGroup>();
        // Height fits num grid rows. With 5 entries num = 3, and with cell height 100, spacing 10
        // and padding 20 top and bottom the height is 3*100 + 2*10 + 40 = 360.
        scroller.content.sizeDelta = new Vector2(scroller.content.sizeDelta.x, num * glayout.cellSize.y + (num - 1) * glayout.spacing.y + glayout.padding.top + glayout.padding.bottom);
        for (int i = 0; i < num ; i++)
        {
            // One list is reused for every row; it is cleared here and read by the cell's SetData
            // before the next pass.
            jumpChanelTitleDatas.Clear();
            JumpChanelWindowCell _cell = Instantiate<JumpChanelWindowCell>(jumpChanelWindowCell, scroller.content).GetComponent<JumpChanelWindowCell>();
            _cell.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            int _twoData = i * 2;
            // Row i starts with entry i*2, and the branches below pick its partner at i*2+1, or
            // null when i*2 is the last entry. With 5 entries the rows are [0,1], [2,3] and
            // [4,null]; with 1 entry the only row is [0,null].
            JumpChanelTitleData js = Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData[_twoData];
            jumpChanelTitleDatas.Add(js);
            if (_twoData != Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count - 1 && i != 0 && i*2 - 1 < Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count)
            {
                int _theData = i * 2 + 1;
                _theData = Mathf.Clamp(_theData, 0, Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count - 1);
                JumpChanelTitleData js2 = Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData[_theData];
                jumpChanelTitleDatas.Add(js2);
            }
            else if (_twoData != Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count - 1 && i == 0 && i + 1 < Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count)
            {
                int _theData = i + 1;
                _theData = Mathf.Clamp(_theData, 0, Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count - 1);
                JumpChanelTitleData js2 = Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData[_theData];
                jumpChanelTitleDatas.Add(js2);
            }
            else
            {
                // A null partner makes the row's second item hide itself.
                jumpChanelTitleDatas.Add(null);
            }

           
            _cell.SetData(jumpChanelTitleDatas);
        }
        //设置content
        scroller.content.anchorMin = Vector2.zero;
        scroller.content.anchorMax = Vector2.zero;
        var rect =scroller.GetComponent<RectTransform>();
        // The scroller is moved down by its own height, then slid back to y = 0 over 0.3 s, so the
        // list rises into view.
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -rect.sizeDelta.y);
        
        rect.DOAnchorPosY(0, 0.3f);
        
    }
    
    public void CloseJumpChanelWindow()
    {
        CloseWindow?.Invoke();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 添加scrollview行数
    /// </summary>
    /// <returns></returns>
    int GetNumberOfCells()
    {
        if (Singleton<ChanelWindowBusinessManager>.Instance != null)
        {
            // Rows are count/2 rounded up; for example, 5 entries give 2 + 1 = 3 rows. Returns 0
            // when no manager instance exists.
            return Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count/2 + Singleton<ChanelWindowBusinessManager>.Instance.ComponentJumpData.Count % 2;
        }

        return 0;
    }
    
    
    void WhenLormeroPrivacyProtocolScrollViewDrag(Vector2 value)
    {
        if (scrollerViewHandle == value.y) return;

        // A zero-duration fade makes the handle fully opaque at once. Its Image is re-enabled when
        // the tween starts, because DelayCheck disables it after fading out.
        scroller.verticalScrollbar.targetGraphic.DOFade(1f, 0).OnStart(() =>
        {
            scroller.verticalScrollbar.targetGraphic.GetComponent<Image>().enabled = true;
        });
        appearTime = 0.5f;
        scrollerViewHandle = value.y;
        // Restarting DelayCheck on every change keeps the handle visible while scrolling
        // continues.
        if (m_delayHideHandle != null)
        {
            StopCoroutine(m_delayHideHandle);
        }
        m_delayHideHandle = StartCoroutine(DelayCheck());
    }

    IEnumerator DelayCheck()
    {
        // Subtracting 0.1 from 0.5 takes about five waits of at least 0.01 s each, so the handle
        // starts fading shortly after the last scroll event.
        while (appearTime > 0)
        {
            yield return new WaitForSeconds(0.01f);
            appearTime -= 0.1f;
        }
        scroller.verticalScrollbar.targetGraphic.DOFade(0f, 0.5f).OnComplete(() =>
        {
            scroller.verticalScrollbar.targetGraphic.GetComponent<Image>().enabled = false;
        });
        // Cleared so that OnEnable and the next scroll do not try to stop a finished coroutine.
        m_delayHideHandle = null;
    }
}
