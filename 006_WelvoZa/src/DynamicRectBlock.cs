/*
 * Layout block whose size along a scroll axis is read and written through its LayoutElement:
 * preferred height for axis 0 (vertical), preferred width for axis 1 (horizontal).
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单个区域 的基类
/// </summary>
[RequireComponent(typeof(LayoutElement))]
public class DynamicRectBlock : MonoBehaviour
{
    private LayoutElement layoutElement;
    /// <summary>
    /// Fetches the LayoutElement on first use, so calls made before Awake still reach it.
    /// </summary>
    public LayoutElement LayoutElement
    {
        get
        {
            if (layoutElement == null)
            {
                layoutElement = GetComponent<LayoutElement>();
            }
            return layoutElement;
        }
    }

    void Awake()
    {
        if (layoutElement == null)
        {
            layoutElement = GetComponent<LayoutElement>();
        }
    }

    // Use this for initialization
    void Start()
	{
	}
	

	//设置区域大小
	public virtual void SetRectBlockSize (int ScrollDirection, float size) 
	{
		if (ScrollDirection == 0)
		{
			LayoutElement.preferredHeight = size;
		}
		else if (ScrollDirection == 1)
		{
			LayoutElement.preferredWidth = size;
		}
	}

	public virtual float GetRectBlockSize(int ScrollDirection)
	{
		if (ScrollDirection == 0)
		{
			return LayoutElement.preferredHeight;
		}
		else if (ScrollDirection == 1)
		{
			return LayoutElement.preferredWidth;
		}
		// Any axis other than 0 or 1 reads as 0, and SetRectBlockSize ignores it.
		return 0;
	}

}
