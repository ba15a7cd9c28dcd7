/*
 * Turns a ScrollRect into a one-axis scroller whose content is a child named Container with a
 * vertical or horizontal layout group. Awake creates or reuses that Container, anchors it to the
 * top (vertical) or left (horizontal) edge, and makes it the ScrollRect content. ReLoadScrollRect
 * then asks the delegate for its blocks, sums their sizes with spacing and padding into the
 * container length, and scrolls back to the start. JumpToDataIndex moves the content by whole
 * viewport lengths, which callers treat as pages.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自动根据容器大小变化的 scrollrect
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class DynamicSizeScrollRect : MonoBehaviour 
{
	/// <summary>
	/// Replaced in Awake by the ScrollRect on this object.
	/// </summary>
	public ScrollRect _scrollRect;
	/// <summary>
	/// Must be set before Awake because it chooses the layout group type, the anchors and the
	/// enabled scroll axis; its int values match DynamicRectBlock's axis argument.
	/// </summary>
	public ScrollDirectionEnum scrollDirection;
	public float spacing;
	public RectOffset padding;

	//标记是否初始化成功
	private bool _initialized;
	private RectTransform _scrollRectTransform;
	private RectTransform _container;
	private HorizontalOrVerticalLayoutGroup _layoutGroup;

	//接口代理
	private IDynamicSizeScrollRectDelegate _delegate;

	public float ScrollRectSize
	{
		get
		{
			if (scrollDirection == ScrollDirectionEnum.Vertical)
			{
				return _scrollRectTransform.rect.height;
			}
			else
			{
				return _scrollRectTransform.rect.width;
			}
		}
	}

	public float ContainerSize
	{
		get
		{
			if (scrollDirection == ScrollDirectionEnum.Vertical)
			{
				return _container.rect.height;
			}
			else
			{
				return _container.rect.width ;
			}
		}
	}

	public IDynamicSizeScrollRectDelegate Delegate
	{
		get
		{
			return _delegate;
		}
		set
		{
			_delegate = value;
		}
	}

	void Awake()
	{
		_scrollRect = GetComponent<ScrollRect>();
		_scrollRectTransform = _scrollRect.GetComponent<RectTransform>();

		GameObject go;
		//将container挂在ScrollRectl下面
		if (transform.Find("Container") == null)
		{
			go = new GameObject("Container", typeof(RectTransform));

			go.transform.SetParent(_scrollRectTransform);

			//布局组件
			if (scrollDirection == ScrollDirectionEnum.Vertical)
			{
				go.AddComponent<VerticalLayoutGroup>();
			}
			else
			{
				go.AddComponent<HorizontalLayoutGroup>();
			}

			//设置Container的初始属性
			_container = go.GetComponent<RectTransform>();
			_container.offsetMax = Vector2.zero;
			_container.offsetMin = Vector2.zero;
			_container.localPosition = Vector3.zero;
			_container.localRotation = Quaternion.identity;
			_container.localScale = Vector3.one;
		}

		// Looked up by name in both cases, so an existing Container is reused with the layout
		// group it already has.
		go = transform.Find("Container").gameObject;

		//将container的位置设置在左上角
		_container = go.GetComponent<RectTransform>();
		if (scrollDirection == ScrollDirectionEnum.Vertical)
		{
			// Vertical case: the container stretches across the full width and is anchored and
			// pivoted at the top, so a larger height extends it downward.
			_container.anchorMin = new Vector2(0.0f, 1f);
			_container.anchorMax = Vector2.one;
			_container.pivot = new Vector2(0.5f, 1f);
		}
		else
		{
			// Horizontal case: the container is anchored to the left edge over the full height and
			// pivoted at the left, so a larger width extends it to the right.
			_container.anchorMin = Vector2.zero;
			_container.anchorMax = new Vector2(0f, 1f);
			_container.pivot = new Vector2(0f, 0.5f);
		}

		//设置ScrollRect的content为container
		_scrollRect.content = _container;

		//设置布局属性
		_layoutGroup = _container.GetComponent<HorizontalOrVerticalLayoutGroup>();

		_layoutGroup.spacing = spacing;
		_layoutGroup.padding = padding;

		//设置左上对齐
		_layoutGroup.childAlignment = TextAnchor.UpperLeft;
		_layoutGroup.childForceExpandHeight = true;
		_layoutGroup.childForceExpandWidth = true;

		//将scrollRect设置成可滚动的
		_scrollRect.horizontal = scrollDirection == ScrollDirectionEnum.Horizontal;
		_scrollRect.vertical = scrollDirection == ScrollDirectionEnum.Vertical;

		//标记初始化成功
		_initialized = true;
	}


	// Use this for initialization
	void Start()
	{
	}
	
	/// <summary>
	/// 通过委托刷新布局大小
	/// </summary>
	public void ReLoadScrollRect()
	{
		if(_delegate == null)
		{
			Debug.Log("delegate is null");
			return;
		}

		//如果初始化失败退出
		if (_scrollRect == null || _scrollRectTransform == null || _container == null)
		{
			Debug.Log("initialized is failed");
			return;
		}
		ReSize();

		//设置滚动条位置
		if (scrollDirection == ScrollDirectionEnum.Vertical)
		{
			// Both values mean the start of the content: 1 is the top for vertical and 0 is the
			// left for horizontal.
			_scrollRect.verticalNormalizedPosition = 1f;
		}
		else
		{
			_scrollRect.horizontalNormalizedPosition = 0f;
		}
	}

	private void ReSize()
	{
		DynamicRectBlock[] dynamicRectBlocks = _delegate.GetDynamicRectLayoutBlockNumber(this);

		float containerSize = 0;

		for (int i = 0; i < dynamicRectBlocks.Length; i++)
		{
			if (dynamicRectBlocks[i].gameObject.activeInHierarchy)
			{
				// Inactive blocks are skipped, and spacing is added before every block except
				// index 0; e.g. active blocks of 100, 200 and 50 with spacing 10 give 100 + 210 +
				// 60 = 370 before padding.
				containerSize += dynamicRectBlocks[i].GetRectBlockSize((int)scrollDirection) + (i  == 0 ? 0 : _layoutGroup.spacing);
			}
		}

		if (scrollDirection == ScrollDirectionEnum.Vertical)
		{
			// Padding on both ends of the scroll axis is added; the other axis keeps its current
			// sizeDelta.
			_container.sizeDelta = new Vector2(_container.sizeDelta.x, containerSize + padding.top + padding.bottom);
		}
		else
		{
			_container.sizeDelta = new Vector2(containerSize + padding.left + padding.right, _container.sizeDelta.y);
		}
	}

	public void JumpToDataIndex(int dataIndex , System.Action jumpComplete=null)
	{
		float contentPosition = 0;

		// An index of 0 or below goes to the start; otherwise the offset is index × viewport
		// length, e.g. index 2 with a 600 viewport gives 1200. If that reaches the container
		// length, the position is left unchanged, but the callback still runs.
		if (dataIndex <= 0)
		{
			contentPosition = 0;
		}
		else
		{
			contentPosition = dataIndex * ScrollRectSize;
			if (contentPosition >= ContainerSize)
			{
				jumpComplete?.Invoke();
				return;
			}
		}

		if (scrollDirection == ScrollDirectionEnum.Vertical)
		{
			_container.anchoredPosition = new Vector2(_container.anchoredPosition.x, contentPosition);
		}
		else
		{
			// Horizontal content moves left to show later pages, which is why the offset is
			// negated.
			_container.anchoredPosition = new Vector2(-contentPosition, _container.anchoredPosition.y);
		}
		jumpComplete?.Invoke();
	}

	public enum ScrollDirectionEnum
	{
		Vertical = 0,
		Horizontal = 1,
	}
}
