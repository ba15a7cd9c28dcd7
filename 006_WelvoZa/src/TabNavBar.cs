/*
 * Vertical tab list paged six at a time. SetData destroys the old items, creates one item per
 * string from the template and selects the default index. Setting SelectIndex disables and
 * highlights the chosen tab, raises OnSwitchStringTabEvent with its name and shows the page that
 * contains it. The page buttons appear only when there are more than six tabs. Whether they can be
 * pressed follows the first and last items' OnActive events, so each button turns off once its end
 * of the list is visible.
 */
using DG.Tweening;
using IxvoRa.Class;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class TabNavBar : MonoBehaviour
{
	[SerializeField]
	private GameObject _templateItem = null;
	[SerializeField]
	private Transform _content = null;
	[SerializeField]
	private Transform _page = null;
	[SerializeField]
	private Button _btnPageUp = null;
	[SerializeField]
	private Button _btnPageDown = null;

	[SerializeField]
	private List<string> _datas = new List<string>();
	[SerializeField]
	private List<TabNavBarItem> _items = new List<TabNavBarItem>();
	[SerializeField]
	private int _selectIndex = -1;
	/// <summary>
	/// Remembers the last selection so the next SetData reselects the same position.
	/// </summary>
	private int _defaultIndex = 0;

	[SerializeField]
	private int _currentPage = 0;
	private int _pageCount = 6;
	public int SelectIndex
	{
		get { return _selectIndex; }

		set
		{

			// The previous tab is restored to clickable and grey; the bounds check covers the
			// initial value of -1.
			if (_selectIndex >= 0 && _selectIndex < _items.Count)
			{
				_items[_selectIndex].GetComponent<Button>().interactable = true;

				_items[_selectIndex].SetNameColor("#C6C6C6");
			}
			_selectIndex = value;

			_defaultIndex = value;
			_items[_selectIndex].GetComponent<Button>().interactable = false;
			_items[_selectIndex].SetNameColor("#22AAF7");
			if (OnSwitchStringTabEvent != null)
			{
				OnSwitchStringTabEvent(_items[_selectIndex]._name.text);
			}

			// Example with nine tabs: selecting 8 gives page 8 / 6 = 1.
			_currentPage = _selectIndex / _pageCount;
			SetPageActive(_currentPage);
		}

	}

	void Start()
	{
	}

	public void SetSelectBG(string sellectName)
	{
		for (int i = 0; i < _items.Count; i++)
		{
			if (sellectName == _items[i]._name.text)
			{
				_items[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				continue;
			}
			_items[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.8f);
		}
	}
	public void SetData(List<string> datas)
	{
		Clear();
		this._datas = datas;
		int index = 0;
		float height = 0f;
		for (int i = 0; i < _datas.Count; i++)
		{
			GameObject go = Instantiate(_templateItem, _content) as GameObject;
			TabNavBarItem item = go.GetComponent<TabNavBarItem>();
			item.OnClick.AddListener((clickedIndex) =>
			{
				SelectIndex = clickedIndex;
			});
			item.SetData(_datas[i], index);
			_items.Add(item);
			go.name = "TabItem_" + index;

			// Only the first six items count toward the list height; the rest of the panel's
			// height goes to _page.
			if (index < _pageCount) //pagecount = 6
			{
				go.SetActive(true);
				height += _templateItem.GetComponent<RectTransform>().sizeDelta.y + 4;
			}
			index++;
		}

		bool b = _datas.Count > _pageCount ? true : false;
		_btnPageUp.gameObject.SetActive(b);
		_btnPageDown.gameObject.SetActive(b);
		if (_items.Count > 0)
		{
			// Page up is usable when the first item is hidden, page down when the last one is.
			_btnPageUp.interactable = !_items[0].gameObject.activeSelf;
			_btnPageDown.interactable = !_items[_items.Count - 1].gameObject.activeSelf;

			_items[0].OnActive.AddListener((active) =>
			{
				_btnPageUp.interactable = !active;
			});
			_items[_items.Count - 1].OnActive.AddListener((active) =>
			{
				_btnPageDown.interactable = !active;
			});
		}

		float pageHeight = GetComponent<RectTransform>().sizeDelta.y - height;
		float pageWidth = GetComponent<RectTransform>().sizeDelta.x;
		_page.GetComponent<RectTransform>().sizeDelta = new Vector2(pageWidth, pageHeight);
		if (_items.Count > 0)
		{
			SelectIndex = _defaultIndex;
		}
	}

	public void SetDefaultIndex(int index)
	{
		_defaultIndex = index;
	}
	public void OnPageDown()
	{
		// The end buttons are disabled through OnActive once the first or last item is visible,
		// which keeps the page index from moving past either end by button.
		SetPageActive(++_currentPage);
	}

	public void OnPageUp()
	{
		SetPageActive(--_currentPage);
	}

	private void SetPageActive(int pageIndex, bool b)
	{
		int min = pageIndex * _pageCount;
		int max = (pageIndex + 1) * _pageCount - 1;
		if (max >= _items.Count)
		{
			max = (_items.Count - 1);
			min = max - (_pageCount - 1);
		}
		for (int i = min; i <= max; i++)
		{
			_items[i].gameObject.SetActive(b);
		}
	}

	private void SetPageActive(int pageIndex)
	{
		int min = pageIndex * _pageCount;
		int max = (pageIndex + 1) * _pageCount - 1;
		// The last page is clamped to end at the last item and show six: with nine tabs, page 1
		// becomes items 3 to 8 rather than 6 to 11.
		if (max >= _items.Count)
		{
			max = (_items.Count - 1);
			min = max - (_pageCount - 1);
		}

		// Every item is set explicitly so that items from other pages are hidden.
		for (int i = 0; i < _items.Count; i++)
		{
			bool b = false;
			if (i >= min && i <= max)
			{
				b = true;
			}
			_items[i].gameObject.SetActive(b);
		}
	}

	private void Clear()
	{
		// Destroying the items also drops the OnActive listeners added to the first and last ones.
		for (int i = _items.Count - 1; i >= 0; i--)
		{
			Destroy(_items[i].gameObject);
		}
		_items.Clear();
	}

	[System.Serializable]
	public class SwitchTabEvent : UnityEvent<int> { }
	public SwitchTabEvent OnSwitchTab;
	public delegate void OnSwitchStringTab(string name);
	public event OnSwitchStringTab OnSwitchStringTabEvent;
}
