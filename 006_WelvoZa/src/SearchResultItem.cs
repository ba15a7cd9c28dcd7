/*
 * List cell for one search result. Awake hooks the cell's Button and takes the SearchResultState
 * from the search window, and RefreshCellView binds the entry at dataIndex through SetData.
 * SetData sets the title and loads the poster asynchronously. A click opens the video page with a
 * callback that records the chosen content through VideoSourceAdapter.
 */
using System;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;
using MGP_CardBoard.Window;
using WelvoZa;
using LANMETO.Engine;
using EnhancedUI.EnhancedScroller;


public class SearchResultItem : EnhancedScrollerCellView
{
    [HideInInspector]
    public SearchResultState resultState;

    /// <summary> item点击事件 </summary>
    private Button SearchResultBtn;

    /// <summary> 结果海报 </summary>
    public RawImage SearchResultImg;

    /// <summary> 结果描述文字 </summary>
    public Text SearchResultInfiText;

    private Texture texture;

    private Coroutine coroutine;

    /// <summary> 当前海报请求序号 </summary>
    private int posterRequestId;

    /// <summary> 是否激活 </summary>
    private bool IsActive;
    public int CellIndex;

    private void Awake()
    {
        SearchResultBtn = transform.GetComponent<Button>();
        SearchResultBtn.onClick.AddListener(OnClick);
        // Needs the SearchWindow to exist when the cell wakes; resultState is fixed from then on.
        resultState = Singleton<SearchBusinessManager>.Instance.SearchWindow.searchResultState;
    }

    public void OnClick()
    {
        // The entry is read by dataIndex when the callback runs after the video page loads, not at
        // click time.
        Action action = () =>
        {
            VideoSourceAdapter.Create()
                .SetContId(resultState.contentInfoList[dataIndex].shortMediaAsset.action.@params.contentID)
                .SetName(resultState.contentInfoList[dataIndex].shortMediaAsset.name)
                .SetAssetId(resultState.contentInfoList[dataIndex].shortMediaAsset.assetID)
                .Save();
            LorroLin.MGPLogger.LogInfo("搜索结果页面切换主页场景成功");
        };

        Bundle bundle = new Bundle();
        bundle.Put("Loaded_Callback", action);

        Singleton<WindowManager>.Instance.ShowPage(
            PageID.VideoPlayWindow,
            bundle,
            new FadeInAnim(),
            new FadeOutAnim()
        );
    }

    public void SetData(PortalContentInfoModel data)
    {
        if (SearchResultImg.texture == null)
        {
            // The placeholder is shown only when the image has no texture yet, so a recycled cell
            // keeps its old poster until the new one arrives.
            SearchResultImg.texture = resultState.PlaceholderFigure;
        }
        UnityTextHelper.SetTextWithEllipsis(SearchResultInfiText, data.shortMediaAsset.name);

        // Each call takes a new id, and replies from older requests are dropped. For example, two
        // SetData calls on a recycled cell use ids 1 and 2, and a late reply for 1 returns early.
        int requestId = ++posterRequestId;
        RequestCenter.GetTexture(data.shortMediaAsset.pics.lowResolutionH, (Texture2D tex) =>
        {
            if (requestId != posterRequestId)
            {
                return;
            }
            // An inactive image gets the placeholder instead of the loaded poster.
            if (!SearchResultImg || !SearchResultImg.gameObject.activeSelf)
            {
                SearchResultImg.texture = resultState.PlaceholderFigure;
                return;
            }
            Helper.SetImageUV(tex, SearchResultImg, true);
        }, (err) =>
        {
            if (requestId != posterRequestId)
            {
                return;
            }
            SearchResultImg.texture = resultState.PlaceholderFigure;
        }, false);

        IsActive = true;
    }

    public void ResetItem()
    {
        SearchResultInfiText.text = null;

        SearchResultImg.uvRect = new Rect(0, 0, 1, 1);
        SearchResultImg.texture = resultState.PlaceholderFigure;
        // Frees assets, such as textures, that are no longer referenced once the placeholder
        // replaces the poster.
        Resources.UnloadUnusedAssets(); //清除内存  资源占用

        IsActive = false;
    }

    public override void RefreshCellView()
    {
        // Binds only when dataIndex is inside the result list; otherwise the cell keeps its
        // current content.
        if (dataIndex <= resultState.contentInfoList.Count - 1)
        {
            SetData(resultState.contentInfoList[dataIndex]);
        }
    }


    private void OnDisable()
    {
    }
}
