/*
 * Fills a video detail menu with the name, description, director and a scrolling row of actor
 * cards. RefreshInfo stores the content, reloads the EnhancedScroller and caches the texts. The
 * scroller's delegate methods below supply the cell count, a fixed cell size and ActorCard views.
 * Texts are written through UpdateText, which waits one frame and then forces a layout rebuild;
 * when the menu is inactive, OnEnable applies the cached texts later. The scrollbar is shown only
 * while the list is being dragged.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VideoInfoMenu : BaseMenu, IEnhancedScrollerDelegate
{
    public Transform ActorsTrans;
    public RectTransform InfosTrans;
    public Transform DirectorTrans;
    public Text VideoName;
    public Text VideoDirector;
    public Text VideoInstrution;
    public EnhancedScrollerCellView cellViewPrefab;
    public EnhancedScroller scroller;
    public RectTransform scrollbar;
    public VideoInfoScrollRect scrollRect;

    private VideoDetailModel VideoContent;

    /// <summary>
    /// Static, so all instances share it. It is created in Init, set to null in Release and cleared
    /// in OnDestroy.
    /// </summary>
    public static Dictionary<string, Texture2D> Pictures;

    private List<ActorModel> actors;
    /// <summary>
    /// Pending texts. OnEnable compares them with the labels to find an update that was missed
    /// while the menu was inactive.
    /// </summary>
    private string instructText;
    private string nameText;
    public override void Init()
    {
        Pictures = new Dictionary<string, Texture2D>();
        scrollRect.OnStartDragAction += OnBeginDrag;
        scrollRect.OnEndDragAction += OnEndDrag;
    }

    public override void Release()
    {
        Pictures = null;
        scrollRect.OnStartDragAction -= OnBeginDrag;
        scrollRect.OnEndDragAction -= OnEndDrag;
    }

    void Start()
    {
        scroller.Delegate = this;//给框架传输EnhancedScroller实现类this
        scroller.cellViewWillRecycle += cellViewWillRecycle;
    }

    private void OnEnable()
    {
        if (VideoInstrution.text != instructText || VideoName.text != nameText)
        {
            StartCoroutine(UpdateText());
        }
    }

    private IEnumerator UpdateText()
    {
        VideoInstrution.text = instructText;
        VideoName.text = nameText;
        // Waits one frame so the new text is laid out before the rebuild sizes the containers.
        yield return 1;
        LayoutRebuilder.ForceRebuildLayoutImmediate(InfosTrans);
        LayoutRebuilder.ForceRebuildLayoutImmediate(VideoName.rectTransform);
    }

    private void OnDestroy()
    {
        if (Pictures != null) Pictures.Clear();
        // Asks Unity to unload assets that are no longer referenced.
        Resources.UnloadUnusedAssets();
    }

    public void RefreshInfo(VideoDetailModel videoContent)
    {
        VideoContent = videoContent;

        // Actors are replaced only when the list is non-empty. Otherwise the previous list stays,
        // but the section is hidden.
        if (videoContent.Actors != null && videoContent.Actors.Count > 0)
        {
            actors = videoContent.Actors;
            scroller.ReloadData(0);
            ActorsTrans.gameObject.SetActive(true);
        }
        else
        {
            ActorsTrans.gameObject.SetActive(false);
        }

        if (string.IsNullOrEmpty(videoContent.Detail))
        {
            instructText = "暂无介绍";
        }
        else
        {
            instructText = videoContent.Detail;
        }
        nameText = videoContent.Name;
        // Coroutines cannot be started on an inactive object, so an inactive menu relies on
        // OnEnable instead.
        if (isActiveAndEnabled)
        {
            StartCoroutine(UpdateText());
        }

        if (!string.IsNullOrEmpty(videoContent.Director))
        {
            DirectorTrans.gameObject.SetActive(true);
            VideoDirector.text = videoContent.Director;
        }
        else
        {
            DirectorTrans.gameObject.SetActive(false);
        }
    }

    //EnhancedScroller核心方法3个，这个返回cell，对cell进行赋值
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        ActorCard cellView = scroller.GetCellView(cellViewPrefab) as ActorCard;
        var act = actors[dataIndex];
        cellView.SetData(act.Img, act.Name);
        return cellView;

    }

    //大小：需要传scroller中的大小来确定cell大小
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every actor cell is 100 units long along the scroll axis.
        return 100f;
    }

    //数量
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if (actors != null)
        {
            return actors.Count;
        }
        else
        {
            return 0;
        }
        
    }

    /// <summary>
    /// Clears a card before the scroller reuses it for another actor.
    /// </summary>
    private void cellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        (cellView as ActorCard).Reset();
    }

    public void OnBeginDrag()
    {
        scrollbar.gameObject.SetActive(true);
    }

    public void OnEndDrag()
    {
        scrollbar.gameObject.SetActive(false);
    }
}
