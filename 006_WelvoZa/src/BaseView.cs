/*
 * Abstract Unity component that routes Awake, OnDestroy, OnEnable and OnDisable to overridable
 * hooks, so Show and Hide can fire OnVisible and OnHide.
 */
using UnityEngine;

public abstract class BaseView : MonoBehaviour
{
	public virtual void OnCreate() { }
	public virtual void OnRelease() { }
	public virtual void OnVisible() { }
	public virtual void OnHide() { }

	/// <summary>
	/// Returns false when this object or any parent is inactive.
	/// </summary>
	public bool IsVisiable()
	{
		return this.gameObject != null && this.gameObject.activeInHierarchy;
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	void Awake()
	{
		OnCreate();
	}

	void OnDestroy()
	{
		OnRelease();
	}

	void OnEnable()
	{
		OnVisible();
	}

	void OnDisable()
	{
		OnHide();
	}
}
