/*
 * Base for a button that switches between a highlighted look (chosen image on, unfocus image and
 * name off) and a plain look, and that can show or hide its whole GameObject. A subclass calls
 * Init, which caches the Button on the same object and routes its clicks to OnButtonItemClick.
 * Release removes that route and needs Init to have run first, because it uses the cached Button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CloudButtonBase : MonoBehaviour
{

    /// <summary>
    /// Optional: every use is null-checked, and Init hides it so the button starts without the
    /// chosen mark.
    /// </summary>
    public GameObject img_Choosen;

    /// <summary>
    /// Unlike img_Choosen, these two are not null-checked, so both must be assigned before either
    /// highlight method runs.
    /// </summary>
    public GameObject unfocusImg;
    public GameObject unfocusItemName;

    private Button thisBtn;

    /// <summary>
    /// The owner's click callback; a click with no callback set does nothing.
    /// </summary>
    public Action OnButtonItemClick { get; set; }

    protected void Init()
    {
        thisBtn = this.GetComponent<Button>();

        if (img_Choosen != null)
        {
            img_Choosen.SetActive(false);
        }

        thisBtn.onClick.AddListener(OnButtonClick);
    }

    private void OnButtonClick()
    {
        if (OnButtonItemClick != null)
        {
            OnButtonItemClick();
        }
    }

    public void Release()
    {       
        thisBtn.onClick.RemoveListener(OnButtonClick);
    }

    /// <summary>
    /// Any value except ShowHightLight hides the highlight.
    /// </summary>
    protected void ChangeButtonLightType(ButtonLightType lightType)
    {
        switch (lightType)
        {
            case ButtonLightType.ShowHightLight:
                ShowHightLightButton();
                break;

            default:
                HideHighLightBtn();
                break;
        }
    }

    public virtual void ChangeButtonShowType(ButtonShowType showType)
    {
        switch (showType)
        {
            case ButtonShowType.Show:
                Show();
                break;

            default:
                Hide();
                break;
        }
    }

    public virtual void ShowHightLightButton()
    {
        if (img_Choosen != null)
        {
            img_Choosen.SetActive(true);
        }
          
        unfocusImg.gameObject.SetActive(false);
        unfocusItemName.gameObject.SetActive(false);
    }

    public virtual void HideHighLightBtn()
    {
        if (img_Choosen != null)
        {
            img_Choosen.SetActive(false);
        }

        unfocusImg.gameObject.SetActive(true);
        unfocusItemName.gameObject.SetActive(true);
    }

    protected void Show()
    {
        gameObject.SetActive(true);
    }

    protected void Hide()
    {
        gameObject.SetActive(false);
    }
}
