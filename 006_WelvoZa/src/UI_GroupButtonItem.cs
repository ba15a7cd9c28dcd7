/*
 * Base for group buttons: stores one data value and its index, forwards its Button's clicks to
 * OnGroupButtonItemClick with both, and marks selection by disabling the Button and showing
 * img_Choosen. Init must run before the other methods, since it fetches the Button they use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Graphic))]//通过Graphic在模型上的深度，来排序渲染顺序的
[RequireComponent(typeof(Button))]
public class UI_GroupButtonItem<T> : MonoBehaviour
{
    public Action<T, int> OnGroupButtonItemClick { get; set; }
    protected T data;
    private int index;

    public GameObject img_Choosen;

    private Button thisBtn;

    public void Init(T data, int index)
    {
        thisBtn = GetComponent<Button>();
        if (img_Choosen != null)
        {
            img_Choosen.SetActive(false);
        }

        thisBtn.onClick.AddListener(OnGroupButtonClickHandler);
        this.index = index;
        // SetData runs last, after thisBtn and index are set, so overrides that call the highlight
        // methods find the Button ready.
        SetData(data);
    }

    public void Release()
    {
        thisBtn.onClick.RemoveListener(OnGroupButtonClickHandler);
    }

    public void Click()
    {
        thisBtn.onClick.Invoke();
    }

    public virtual void ShowHightLightButton()
    {
        thisBtn.interactable = false;
        if (img_Choosen != null)
        {
            img_Choosen.SetActive(true);
        }
    }

    public virtual void HideHighLightBtn()
    {
        thisBtn.interactable = true;
        if (img_Choosen != null)
        {
            img_Choosen.SetActive(false);
        }
    }

    public virtual void SetData(T data)
    {
        this.data = data;
    }

    private void OnGroupButtonClickHandler()
    {
        if (OnGroupButtonItemClick != null)
        {
            OnGroupButtonItemClick(data, index);
        }
    }
}
