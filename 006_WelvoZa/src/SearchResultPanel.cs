/*
 * Paged search result list: each scroller cell is one UI page of UIPrePageCount (4) results, while
 * the server returns data pages of PrePageCount (20). The first response sets the totals and
 * reloads the scroller, later responses only append to SearchDataList and refresh the visible
 * cells. PageDown prefetches the next data page a few UI pages ahead. Show subscribes to
 * SearchBusinessManager's callback and Close unsubscribes, so responses are only handled while
 * this state is shown.
 */
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using WelvoZa.NetWork;
using IxvoRa.Class;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SearchResultPanel : SearchStateCB, IEnhancedScrollerDelegate
{
	public GameObject NoResultPage;
	public GameObject ResultPage;
	public EnhancedScroller scroller;
	public SearchResultCollection CellViewPrefab;
	public PageNumber pageNumber;
	public PageNumberProgressBar progressBar;
	public Button ResultBackBtn;
	public SearchWindowManagerCB SearchManager;
	public GameObject LoadingImage;

	/// <summary>
	/// Number of scroller cells, computed as ceil(totalCount / 4).
	/// </summary>
	public int totalUIPage = 0;
	/// <summary>
	/// Server-side count of data pages, 1-based like the page numbers sent in requests.
	/// </summary>
	public int totalPage;
	public List<PortalContentInfoModel> SearchDataList = new List<PortalContentInfoModel>();
	/// <summary>
	/// Zero-based index of the UI page (scroller cell) currently shown.
	/// </summary>
	public int currentUIPageIndex = 0;
	public const int PrePageCount = 20; //每页大小
	public const int UIPrePageCount = 4; //ui页和数据页之间的关系
	public string currentsearchWord = "";
	// Use this for initialization
	void Start()
	{
		scroller.Delegate = this;
		scroller.cellViewWillRecycle += CellViewWillRecycle;
		ResultBackBtn.onClick.AddListener(OnBackBtn);
	}

	public override void Show()
	{
		base.Show();
		Singleton<SearchBusinessManager>.Instance.SearchCallbackAction += SearchResultDataCallback;
		pageNumber.PageUpButton.onClick.AddListener(PageUp);
		pageNumber.PageDownButton.onClick.AddListener(PageDown);
		SingletonSuperMono<InputManager>.Instance.RegistKeyLisetner(KeyCode.Escape, OnBackBtn);
		progressBar.gameObject.SetActive(false);
		// Without a connection the current state object is hidden and only the no-wifi panel is
		// visible, until the window's wifi handler reactivates it.
		if (SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
		{
			SearchManager.NoWifiPanel.SetActive(false);
		}
		else
		{
			SearchManager.NoWifiPanel.SetActive(true);
			SearchManager.CurrentState.gameObject.SetActive(false);
		}
	}

	void SearchResultDataCallback(SearchModel _searchResponse)
	{
		Debug.Log("zz SearchResultDataCallback");
		if (_searchResponse == null || _searchResponse.totalCount == 0)
		{
			NoResultPage.SetActive(true);
			ResultPage.SetActive(false);
		}
		else
		{
			ResultPage.SetActive(true);
			NoResultPage.SetActive(false);
			progressBar.gameObject.SetActive(true);
			// Every response is appended, so data pages must arrive in order for item positions to
			// line up with the UI pages.
			AddSearchResultToList(_searchResponse.contentInfoList);
			// Totals and a full reload happen only when the response arrives while UI page 0 is
			// current; responses fetched by PageDown just refresh the cells already on screen.
			if (currentUIPageIndex == 0)
			{
				Debug.Log("zz come in first page result");
				totalPage = _searchResponse.totalPage;
				totalUIPage = CaculateUIPage(_searchResponse.totalCount, UIPrePageCount);
				PageNumberSetData(currentUIPageIndex, totalUIPage);
				progressBar.UpdateProgressBar(currentUIPageIndex, totalUIPage);
				scroller.ReloadData(0);
			}
			RefleshUI();
		}
		SearchManager.SetCustor(currentsearchWord);
	}

	void PageUp()
	{
		if (currentUIPageIndex < 1)
		{
			return;
		}
		// Frees memory from the cell that is being left.
		UnloadUnusedCollect();
		currentUIPageIndex--;
		PageNumberSetData(currentUIPageIndex, totalUIPage);
		progressBar.UpdateProgressBar(currentUIPageIndex, totalUIPage);
		scroller.JumpToDataIndex(currentUIPageIndex, 0, 0);
	}
	void PageDown()
	{
		if (currentUIPageIndex >= totalUIPage - 1)
		{
			return;
		}
		currentUIPageIndex++;
		UnloadUnusedCollect();
		PageNumberSetData(currentUIPageIndex, totalUIPage);
		progressBar.UpdateProgressBar(currentUIPageIndex, totalUIPage);
		scroller.JumpToDataIndex(currentUIPageIndex, 0, 0);
		// Every third UI page, prefetch for three pages ahead. Example: moving to UI page 3 asks
		// for UI page 6, i.e. item 24, which is in data page 2.
		if (currentUIPageIndex % 3 == 0)
		{
			int PageIndex = currentUIPageIndex + 3;
			GetSearchdata(PageIndex);
		}
	}

	public void PageNumberSetData(int index, int TotalPage)
	{
		// Both buttons start enabled and are then disabled at the ends: with index 0 of 1, both
		// end up disabled.
		pageNumber.PageDownButton.interactable = true;
		pageNumber.PageUpButton.interactable = true;
		if (TotalPage == 1)
		{
			pageNumber.PageDownButton.interactable = false;
		}
		if (index == 0)
		{
			pageNumber.PageUpButton.interactable = false;
		}
		if (index + 1 == TotalPage)
		{
			pageNumber.PageDownButton.interactable = false;
		}
		pageNumber.SetData(index, TotalPage);
	}

	public void AddSearchResultToList(List<PortalContentInfoModel> contentInfoList)
	{
		SearchDataList.AddRange(contentInfoList);
	}

	private void RefleshUI()
	{
		scroller.RefreshActiveCellViews();
	}

	public void GetSearchdata(int uiIndex)
	{
		int PageIndex = CaculateDataPageIndex(uiIndex, UIPrePageCount);
		// Skips pages past the server total and pages already loaded. Example: with 20 items
		// loaded, ceil(20/20) = 1, so data page 2 is requested and data page 1 is not.
		if (PageIndex > totalPage)
		{
			return;
		}
		if (PageIndex > CaculateUIPage(SearchDataList.Count, PrePageCount))
		{
			SearchWordPerPage(currentsearchWord, PageIndex);
		}
	}

	public void SearchWordPerPage(string str, int index)
	{
		// The empty string and the input prompt text are not real queries.
		if (str == "" || str == "请输入搜索内容")
		{
			return;
		}
		Singleton<SearchBusinessManager>.Instance.SearchContentRequest(str, index.ToString(), PrePageCount);
	}

	/// <summary>
	/// Maps a UI page to the 1-based data page holding its first item. Example: UI page 6 gives
	/// item 24, 24/20 = 1 with remainder 4, so page 2. Anything up to item 20 returns 1.
	/// </summary>
	private int CaculateDataPageIndex(int uiIndex, int preUIcount)
	{
		int result;
		int dataIndex = uiIndex * preUIcount;
		result = dataIndex / PrePageCount;
		if (dataIndex <= PrePageCount)
		{
			return 1;
		}
		if (dataIndex % PrePageCount != 0)
		{
			result++;
		}
		return result;
	}

	/// <summary>
	/// Ceiling division: 41 items at 20 per page gives 2 remainder 1, so 3.
	/// </summary>
	public int CaculateUIPage(int ToTalcount, int PrePageCount)
	{
		int result;
		result = ToTalcount / PrePageCount;
		if (ToTalcount % PrePageCount != 0)
		{
			result++;
		}
		return result;
	}

	#region IEnhancedScrollerDelegate
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		// One cell per UI page, not per result.
		return totalUIPage;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Fixed pixel height of each UI page cell.
		return 638;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		SearchResultCollection cellView = scroller.GetCellView(CellViewPrefab) as SearchResultCollection;
		// Resets both the cell and its parent to the origin so a recycled cell is not left offset.
		cellView.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		cellView.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		cellView.name = "Cell " + dataIndex.ToString();
		cellView.searchResultPanel = this;
		// The cell receives the whole list and its UI page index and picks out its own slice.
		cellView.SetData(ref SearchDataList, dataIndex);
		return cellView;
	}

	void CellViewWillRecycle(EnhancedScrollerCellView cellView)
	{
		(cellView as SearchResultCollection).ResetPageItem();
	}

	#endregion

	#region reset
	public void ResetEnhanceScroller()
	{
		// Clears the search word as well, so callers that set a new word must do so after this
		// call.
		totalUIPage = 0;
		currentsearchWord = "";
		currentUIPageIndex = 0;
		// A total of 1 at index 0 disables both page buttons.
		PageNumberSetData(0, 1);
		progressBar.UpdateProgressBar(1, 1);
		SearchDataList.Clear();
		scroller.ClearAll();
		UnloadUnusedCollect();
	}

	public void UnloadUnusedCollect()
	{
		System.GC.Collect();
	}
	#endregion
	public override void Close()
	{
		base.Close();
		Singleton<SearchBusinessManager>.Instance.SearchCallbackAction -= SearchResultDataCallback;
		pageNumber.PageUpButton.onClick.RemoveListener(PageUp);
		pageNumber.PageDownButton.onClick.RemoveListener(PageDown);
		NoResultPage.SetActive(false);
		SingletonSuperMono<InputManager>.Instance.UnregistKeyLisetner(KeyCode.Escape, OnBackBtn);
	}
	public void OnBackBtn()
	{
		// Drops all results and returns to an empty input state.
		ResetEnhanceScroller();
		SearchManager.InputField.text = "";
		SearchManager.SetCustor("");
		if (SearchManager.GuessPanel.activeSelf)
		{
			SearchManager.CloseSearchGuessWordPanel();
		}
		SearchManager.SetCurrentState(SearchManager.SearchInputState);
	}
	private void OnDestroy()
	{
		ResetEnhanceScroller();
	}
}
