/*
 * Info block whose default model height is its own RectTransform's current rect height; subclasses
 * can override GetModelHeight.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(VerticalLayoutGroup))]
public class BaseInfoTextController : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	public virtual float GetModelHeight()
	{
		return GetComponent<RectTransform>().rect.size.y;
	}
}
