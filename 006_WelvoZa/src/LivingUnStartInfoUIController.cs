/*
 * Controls the paged info panel for a program that has not started. It fills the top, countdown
 * and bottom blocks, gives the block list to DynamicSizeScrollRect as its delegate, and pages
 * through the content one viewport at a time with page-up and page-down buttons. Data set while
 * the object is inactive is stored and applied on the next OnEnable. Init hooks up the buttons and
 * the progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingUnStartInfoUIController : MonoBehaviour, IDynamicSizeScrollRectDelegate 
{
	public DynamicSizeScrollRect dynamicSizeScrollRect;
	DynamicRectBlock[] dynamicRectBlocks;


	public LivingUnStartTopInfo livingUnStartTop;
	public LivingUnStartTime livingUnStartTime;
	public LivingUnStartBotomInfo livingUnStartBotom;
	public PageNumberProgressBar pageNumberBar;

	public PageNumber pageNumber;

	private int currentPage;
	private int totalPage;

	//是否需要重载UI数据
	private bool isReLoadUI;

	//预约状态的ui数据
	private WelvoZa.PendantProgramModel _data;

	public RectTransform pageSize;

	public bool isShowTime=true;

	//倒计时结束动作
	public System.Action OnTimeFinished;

	// Use this for initialization
	void OnEnable () 
	{
		if(isReLoadUI)
		{
			ReLoadUI();
		}
	}

    public void Init()
    {
        // Each listener is removed before it is added, so a later call keeps one of each.
        pageNumber?.PageUpButton?.onClick.RemoveListener(OnTurnPagePrevious);
        pageNumber?.PageUpButton?.onClick.AddListener(OnTurnPagePrevious);
        pageNumber?.PageDownButton?.onClick.RemoveListener(OnTurnPageNext);
        pageNumber?.PageDownButton?.onClick.AddListener(OnTurnPageNext);

        pageNumber.OnPageNumChanged -= pageNumberBar.UpdateProgressBar;
        pageNumber.OnPageNumChanged += pageNumberBar.UpdateProgressBar;
    }

    public void SetLivingUnStartData(WelvoZa.PendantProgramModel uiInfoData)
	{
		_data = uiInfoData;
		if (!gameObject.activeInHierarchy)
		{
			isReLoadUI = true;
		}
		else
		{
			ReLoadUI();
		}
	}

	//下一页
	void OnTurnPageNext()
	{
		// Nothing happens on the last page. The page number and button states update in the jump
		// callback, which runs even when the target offset lies past the content.
		if (currentPage == totalPage - 1)
		{
			return;
		}
		currentPage++;

		dynamicSizeScrollRect.JumpToDataIndex(currentPage, () =>
			{
				pageNumber?.SetData(currentPage,totalPage);
				SetPageUpDownBtnState();
			}
		);
	}

	//上一页
	void OnTurnPagePrevious()
	{
		if (currentPage == 0)
		{
			return;
		}
		currentPage--;
		dynamicSizeScrollRect.JumpToDataIndex(currentPage,()=> 
			{
				pageNumber?.SetData(currentPage, totalPage);
				SetPageUpDownBtnState();
			}
		);
	}

	void UpdatePageNumber()
	{
        if (totalPage == 0)
        {
            // An empty container still counts as one page.
            totalPage = 1;
        }
        pageNumber?.SetData(currentPage, totalPage);
        pageNumberBar.ReLoadProgressBar(totalPage);

		SetPageUpDownBtnState();
    }

    protected void SetPageUpDownBtnState()
    {
        if (pageNumber.PageUpButton != null)
        {
            // Page-up is enabled except on the first page and page-down except on the last, so a
            // single page disables both.
            pageNumber.PageUpButton.interactable = totalPage > 0 && currentPage != 0;
        }
        if (pageNumber.PageDownButton != null)
        {
            pageNumber.PageDownButton.interactable = totalPage > 0 && currentPage != totalPage - 1;
        }
    }

    public DynamicRectBlock[] GetDynamicRectLayoutBlockNumber(DynamicSizeScrollRect dynamicSizeScrollRect)
	{
		return dynamicRectBlocks;
	}

	private void ReLoadUI()
	{
		isReLoadUI = false;

		gameObject.SetActive(true);
		// Inactive blocks are included here; ReSize skips those that are not active in the
		// hierarchy.
		dynamicRectBlocks = GetComponentsInChildren<DynamicRectBlock>(true);
		dynamicSizeScrollRect.Delegate = this;

		// The top block is filled first because its height goes into detailSize below.
		livingUnStartTop.SetData(_data);

		if (isShowTime)
		{
			livingUnStartTime.gameObject.SetActive(true);
			livingUnStartTime.InitTime(() =>
			{
				//倒计时结束：刷新节目信息
				Debug.LogError("预约倒计时结束！重新请求刷新节目！");
				VideoWindowManager.Instance.GetVideoContentData(VideoSourceAdapter.currentVideo.contId, VideoWindowManager.Instance.GetVideoPlayUrl);
				OnTimeFinished?.Invoke();


            });

			livingUnStartTime.SetData(_data);

			//第一页多了一个时间栏，所以高度减去其高度
			livingUnStartBotom.detailSize = pageSize.sizeDelta.y - 165- livingUnStartTop.GetComponent<RectTransform>().sizeDelta.y;
		}
		else
		{
			livingUnStartTime.gameObject.SetActive(false);
			// Without the countdown, the description gets the page height less the top block.
			livingUnStartBotom.detailSize = pageSize.sizeDelta.y-livingUnStartTop.GetComponent<RectTransform>().sizeDelta.y;
		}
		// Filled after detailSize is set, since the bottom block sizes its first Text from it.
		livingUnStartBotom.SetData(_data);

		// The container size is set from the blocks, then the layout is rebuilt at once so that
		// ContainerSize below reads the new size.
		dynamicSizeScrollRect.ReLoadScrollRect();
		LayoutRebuilder.ForceRebuildLayoutImmediate(dynamicSizeScrollRect.transform.GetChild(0).GetComponent<RectTransform>());

		currentPage = 0;
		// Pages are the container length over the viewport length, rounded up; e.g. 1500 over 600
		// gives 3.
		totalPage = Mathf.CeilToInt(dynamicSizeScrollRect.ContainerSize / dynamicSizeScrollRect.ScrollRectSize);

		UpdatePageNumber();
	}
}
