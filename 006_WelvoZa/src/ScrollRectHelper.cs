/*
 * Shows a list of pictures as vertical pages in a ScrollRect and snaps scrolling to whole pages.
 * InitScrollRect builds one RawImage per picture, each sized to one screen-proportioned page. It
 * loads the textures one after another through a coroutine chain and computes the normalized
 * position of each page a frame later. Update eases verticalNormalizedPosition toward m_targetPos
 * whenever no drag is active. When a drag ends, the release position is pushed by a sensitivity
 * threshold and snapped to the nearest page. A page change calls DragEndAction and, after pausing
 * the media player for 0.5 s, raises ScrollChangeAction to refresh the pictures. The page at
 * waitnowindex displays the shared RenderTexture, and the other pages display their cached
 * Texture2D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using LorroLin;
/// <summary>
/// scrollrect翻页管理
/// </summary>
public class ScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// 下一页
    /// </summary>
    public Button nextPage;
    /// <summary>
    /// 上一页
    /// </summary>
    public Button prePage;
    /// <summary>
    /// 图片rawimage预制体
    /// </summary>
    public RawImage rawImagePrefab;
    /// <summary>
    /// 将用来回显图片的rawimage
    /// </summary>
    public List<RawImage> RawImageList = new List<RawImage>();
    // 滚动速度
    private float normalSpeed = 8;
    /// <summary>
    /// Copied from normalSpeed in Awake and used as the per-second rate of the easing in Update.
    /// </summary>
    private float smooting;
    // 每一页多少个
    private int pageCount = 1;

    private ScrollRect sRect;
    // 最后一页的下标
    private float pageIndex;
    // 是否是拖动状态
    private bool isDrag;
    // 用来储存每一页的位置信息
    private List<float> listPageValue = null;
    // 想要进行赋值的目标
    private float m_targetPos = 1;
    // 上一次的下标
    private int preIndex = -1;
    //默认图片的索引-页码
    public int nowindex = 0;
    //总长度
    public int totalCount = 0;
    /// <summary>
    /// Shown on the page at waitnowindex instead of its picture; ScrollRectItemClick also makes
    /// Camera render into it.
    /// </summary>
    public RenderTexture RenderTexture;
    //等待rawimage播放的视频回显标记
    private int waitnowindex = 0;
    //存储图片
    private Dictionary<int, Texture2D> texture2Ds = new Dictionary<int, Texture2D>(); 
    //当前图片组的加载批次
    private int loadGeneration = 0;
    /// <summary>
    /// Resets all paging state for a new list and may be called repeatedly. Each handler is removed
    /// before it is added again, so it stays subscribed once. Raising loadGeneration makes loads
    /// still pending from the previous list return without effect. sRect comes from Awake, so Awake
    /// must have run first.
    /// </summary>
    public void InitScrollRect(List<string> picsList,bool isdown)
    {
        Debug.Log("zz is need down ==" + isdown);
        sRect.enabled = true;
        RawImageList.Clear();
        texture2Ds.Clear();
        loadGeneration++;

        listPageValue = new List<float>() {0};
        waitnowindex =0;
        nowindex = 0;
        totalCount = picsList.Count;
        m_targetPos = 1;
        // Threshold used in EndDragCallBack; with 5 pictures it is 0.4 / 5 = 0.08 of the
        // normalized range.
        sensitivity = (1f / picsList.Count) * 0.4f;
        ScrollChangeAction -= OtherItemTextureSet;
        listItem.GetComponent<RectTransform>().position = Vector3.zero;

        //4.6寸截图示意稿的尺寸是 1624.15进行调试

        pageHeightSzie = ((float)Screen.height / (float)Screen.width) / (pageHeightSzie / defulaWidth) * pageHeightSzie;

        // The line above reduces to (Screen.height / Screen.width) × defulaWidth, so repeated
        // calls give the same value. On a 1080×1920 screen a page is 1920/1080 × 750 ≈ 1333 units
        // tall, and the content gets that height times the picture count.
        listItem.GetComponent<RectTransform>().sizeDelta = new Vector2(listItem.GetComponent<RectTransform>().sizeDelta.x, picsList.Count * pageHeightSzie);
        //截图不多于1张，不可滑动
        sRect.enabled = (picsList.Count>1);
        MediaPlayerManager.Instance.OnLoadStateDidChange -= ChangeRenderTexture;
        for (int i = 0; i < listItem.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so the old children are still counted
            // this frame; ListPageValueInit waits for end of frame before reading childCount.
            Destroy(listItem.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < picsList.Count; i++)
        {
            RawImage item = Instantiate(rawImagePrefab);
            item.transform.SetParent(listItem.transform);
            item.gameObject.SetActive(true);
            item.rectTransform.sizeDelta = new Vector2(defulaWidth, pageHeightSzie);
            item.transform.localScale = Vector2.one;
            int temp = i;
            item.gameObject.name = temp + "";
            // The prefab must carry a Button; every item forwards its click to
            // ScrollRectItemClick.
            item.GetComponent<Button>().onClick.AddListener(ScrollRectItemClick);
            RawImageList.Add(item);
        }
        StartCoroutine(GetTexture(0, picsList,isdown));
        StartCoroutine(ListPageValueInit()); 
        ScrollChangeAction += OtherItemTextureSet;
        MediaPlayerManager.Instance.OnLoadStateDidChange += ChangeRenderTexture;
    }
    /// <summary>
    /// Handler for the media player's load-state event; its argument is not read. Whenever the
    /// player's load state is anything other than 4, the page at waitnowindex gets RenderTexture
    /// with the full UV rect.
    /// </summary>
    private void ChangeRenderTexture(int i)
    {
        if (MediaPlayerManager.Instance.GetLoadState()!=4)
        {
            RawImageList[waitnowindex].texture = RenderTexture;
            RawImageList[waitnowindex].uvRect = defaultRect;
        }
    }

    public Camera Camera;
    /// <summary>
    /// Does nothing unless ItemClick has a subscriber. After ItemClick runs, a play state other
    /// than 0 makes Camera render into RenderTexture, and the page at waitnowindex displays it.
    /// </summary>
    public void ScrollRectItemClick()
    {
        if (ItemClick != null)
        {
            ItemClick();
            if (MediaPlayerManager.Instance.GetPlayState()!=0)
            {
                Camera.targetTexture =RenderTexture;
                RawImageList[waitnowindex].texture = RenderTexture;
                RawImageList[waitnowindex].uvRect = defaultRect;
            }
          
        }
    }

    /// <summary>
    /// Ignores its argument and re-applies every cached picture through Helper.SetImageUV, so the
    /// page that was showing RenderTexture returns to its picture. Pages whose texture has not
    /// arrived are left unchanged.
    /// </summary>
    private void OtherItemTextureSet(int currentindex)
    {   
        for (int i = 0; i < RawImageList.Count; i++)
        {
            Texture2D ss;
            if (texture2Ds.TryGetValue(i,out ss))
            {
                Helper.SetImageUV(texture2Ds[i], RawImageList[i],true);
            }
        }
    }
    /// <summary>
    /// 异步获取图片做回显
    /// </summary>
    IEnumerator GetTexture(int index, List<string> picsList,bool isdown)
    {
        // Captured before the 0.1 s wait, so a callback belonging to an earlier InitScrollRect is
        // recognised and dropped.
        int generation = loadGeneration;
        if (picsList.Count <= index)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.1f);
        RequestCenter.GetTexture(picsList[index], (Texture2D texture) =>
            {
                if (generation != loadGeneration)
                {
                    return;
                }
                if (texture != null)
                {
                    //递归同步获取，减小压力
                    if (index < picsList.Count - 1)
                    {
                        // The next picture is requested only after this one arrives non-null, so
                        // loads run one at a time; a null texture ends the chain and later
                        // pictures are not requested.
                        StartCoroutine(GetTexture(index + 1, picsList,isdown));
                    }
                    // Every loaded picture is cached by index, the current page's included, so
                    // OtherItemTextureSet can restore it later.
                    if (texture2Ds.ContainsKey(index))
                    {
                        texture2Ds[index] = texture;
                    }
                    else
                    {
                        texture2Ds.Add(index, texture);
                    }

                    // The current page shows RenderTexture instead of its picture; other pages
                    // show the picture with UVs set by Helper.SetImageUV.
                    if (index!=nowindex)
                    {
                        if (RawImageList.Count>index)
                        {
                           Helper.SetImageUV(texture, RawImageList[index],true);
                        }
                    }
                    else
                    {
                        if (RawImageList.Count > index)
                        {
                            RawImageList[index].texture = RenderTexture;
                            RawImageList[index].uvRect = defaultRect;
                        }
                    } 
                }
      
            },null, isdown);
    }

    Rect defaultRect = new Rect(0, 0, 1, 1);

    void Awake()
    {
        sRect = GetComponent<ScrollRect>();
        smooting = normalSpeed;
    }

    IEnumerator ListPageValueInit()
    {
        yield return new WaitForEndOfFrame();
        // Index of the last page. With 3 children and pageCount 1 it is 3 / 1 − 1 = 2, and the
        // loop below adds 1/2 and 2/2 to the initial 0.
        pageIndex = listItem.transform.childCount / pageCount - 1;
        //初始化 从0到1 按页数等分
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (float i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
        // Sorted descending, for example to {1, 0.5, 0}, so a list index equals the page number
        // counted from the top; verticalNormalizedPosition 1 is the top.
        listPageValue.Sort((float a, float b) =>
        {
            return b.CompareTo(a);
        });
    }
    void Update()
    {
        if (!isDrag)
        {
            // At 60 fps the factor is 8/60 ≈ 0.13, so each frame closes about 13% of the remaining
            // gap.
            sRect.verticalNormalizedPosition = Mathf.Lerp(sRect.verticalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }
    /// <summary>
    /// 在拖动过程中退到后台
    /// </summary>
    /// <param name="focus"></param>
    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // Regaining focus ends a drag the way OnEndDrag would, clearing isDrag and snapping to
            // the nearest page, even when no drag was in progress.
            EndDragCallBack();
        }
    }

    /// <summary>
    /// 拖动灵敏度
    /// </summary>
    private float sensitivity = 0;

    /// <summary>
    /// 多位置存储用于算出切换哪张图片
    /// </summary>
    private float beginDragPos = 0;

    private float endDragPos = 0;


    //当前图片页的宽高
    private float pageHeightSzie = 1624;
    //记录图片宽高
    private float defulaWidth= 750;
    /// <summary>
    /// 滑动开始拖动屏幕回调
    /// </summary>
    public Action BeginDragAction;

    public Action EndDragAction;

    //拉拽用到的物体
    public GameObject listItem;

    /// <summary>
    /// 切换图片回调
    /// </summary>
    public Action<int> ScrollChangeAction;
    /// <summary>
    /// 点击
    /// </summary>
    public Action ItemClick;
    /// <summary>
    /// 拖动相关方法
    /// </summary>
    /// <param name="eventData"></param>
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        // Start position that EndDragCallBack compares against to tell the drag direction.
        beginDragPos = sRect.verticalNormalizedPosition;
        if(BeginDragAction!=null)
            BeginDragAction();
        MGPLogger.LogInfo("开始拖动的值: " + endDragPos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EndDragCallBack();
    }
    public Action<int> DragEndAction;

    private void EndDragCallBack()
    {
        isDrag = false;
        // Before the first InitScrollRect no page positions exist, so it returns with only isDrag
        // cleared.
        if (listPageValue == null)
            return;
        endDragPos = sRect.verticalNormalizedPosition;

        MGPLogger.LogInfo("获取拖动的值: " + endDragPos); ;
        // 阀值控制
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;
        MGPLogger.LogInfo("增加阈值后的值: " + endDragPos);

        // 判断于某个值最近的数（传入起始那个值）
        int index = 0;
        float offset = Mathf.Abs(listPageValue[index] - endDragPos);
        MGPLogger.LogInfo("拖动的绝对值: " + offset);

        // 得到最近的那个，
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float temp = Mathf.Abs(endDragPos - listPageValue[i]);
            MGPLogger.LogInfo("cell offest: " + offset);
            MGPLogger.LogInfo("cell temp: " + temp);
            // Strict comparison keeps the earlier index on a tie.
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }
        m_targetPos = listPageValue[index];

        // 判断是否换页
        if (nowindex != index)
        {
            // preIndex keeps the page being left; the new page number goes to DragEndAction, and
            // WaitTextureReplace refreshes the pictures after a delay.
            preIndex = nowindex;
            nowindex = index;
            //index 即页码
            DragEndAction(nowindex);
            StartCoroutine(WaitTextureReplace(nowindex));
            MGPLogger.LogInfo( nowindex);
        }
        else
        {
            // When the drag ends on the same page and moved toward 0, including a release at the
            // start position, EndDragAction fires.
            if (endDragPos < beginDragPos)
            {
                if (EndDragAction != null)
                    EndDragAction();
            }
        }
    }
    /// <summary>
    /// Copies the current nowindex, not the index argument, into waitnowindex after the wait, so a
    /// later page change made during the 0.5 s wins.
    /// </summary>
    private IEnumerator  WaitTextureReplace(int index)
    {
        MediaPlayerManager.Instance.Pause();
        yield return new WaitForSeconds(0.5f);
        waitnowindex = nowindex;
        ScrollChangeAction(waitnowindex);
    }
    //button点击添加下来
    public void BtnUpGo()
    {
        // Clamping to 0…pageIndex keeps the index valid for listPageValue. Unlike a drag, the
        // buttons neither update preIndex nor call DragEndAction.
        nowindex = (int)Mathf.Clamp(nowindex-1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
        IxvoRa.Class.StaticCoroutine.StartCoroutine(WaitTextureReplace(nowindex));
        MGPLogger.LogInfo(nowindex);
    }

    public void BtnDownGo()
    {
        // Stops at the last page: with 3 pages, pressing at index 2 keeps 2.
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
        IxvoRa.Class.StaticCoroutine.StartCoroutine(WaitTextureReplace(nowindex));
        MGPLogger.LogInfo(nowindex);
    }
}
