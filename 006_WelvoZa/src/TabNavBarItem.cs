/*
 * One tab entry: it holds a display name and an index id, reports its own enable and disable
 * through OnActive so TabNavBar can track the ends of the list, and raises OnClick with its id
 * when Click is called.
 */
using UnityEngine;
using UnityEngine.Events;


public class TabNavBarItem : MonoBehaviour
{
	[SerializeField]
	public UnityEngine.UI.Text _name = null;
	/// <summary>
	/// Set by TabNavBar.SetData to the item's position in the list, which SelectIndex uses
	/// directly.
	/// </summary>
	private int _id = 0;

	[System.Serializable]
	public class ActiveEvent : UnityEvent<bool> { };
	[System.Serializable]
	public class ClickEvent : UnityEvent<int> { };

	public ActiveEvent OnActive;
	public ClickEvent OnClick;

	void OnEnable()
	{
		if (OnActive != null)
		{
			OnActive.Invoke(true);
		}
	}

	void OnDisable()
	{
		if (OnActive != null)
		{
			OnActive.Invoke(false);
		}
	}

	public void SetData(string name, int id)
	{
		_name.text = name;
		_id = id;
	}

	public void SetNameColor(string colorString)
	{
		Color color = Color.white;
		// The result of the parse is ignored; the color is written whether or not the string
		// parsed.
		ColorUtility.TryParseHtmlString(colorString, out color);
		_name.color = color;
	}

	public void Click()
	{
		if (OnClick != null)
		{
			OnClick.Invoke(_id);
		}
	}
}
