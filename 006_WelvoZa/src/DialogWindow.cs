/*
 * Reusable dialog: Init sets the text, labels and confirm callback and wires the buttons, a
 * confirm click runs the callback and then hides the window, and the other button hides it or,
 * with a custom yes label, also returns to the LOCAL_MOVIE page. Release and OnDestroy take the
 * listeners off again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogWindow : MonoBehaviour
{
    public Button dialogBtn;
    public Text dialogText;
    public Button disBtn;

    public Action OnButtonClick;
    public Text noTex;
    public Text yesTex;

    public void Init(string text, float time,
        Action clickCallback, string yesString = "是", string noString = "否")
    {
        // Clearing all confirm listeners first means a reused window runs only the newest
        // callback, once.
        dialogBtn.onClick.RemoveAllListeners();
        OnButtonClick = clickCallback;
        dialogText.text = text;
        if(noTex != null) 
        {
            noTex.text = noString;
            yesTex.text = yesString;
            // Only a non-default yes label adds the go-home listener. Release undoes it using the
            // yes label.
            if(yesString != "是" && disBtn != null) 
            {
                disBtn.onClick.RemoveAllListeners();
                disBtn.onClick.AddListener(OnDisClick);
            }
        }
        dialogBtn.onClick.AddListener(OnButtonClickEvent);

        if (disBtn != null)
        {
            // DisClick is added on every Init, even right after the go-home listener, so with a
            // custom yes label one click on that button both navigates and closes the window.
            disBtn.onClick.AddListener(DisClick);
        }
    }

    public void Release()
    {
        gameObject.SetActive(false);
        dialogBtn.onClick.RemoveListener(OnButtonClickEvent);
        if (disBtn != null)
        {
            disBtn.onClick.RemoveListener(DisClick);
        }
        if(noTex != null && disBtn != null && yesTex.text != "是")
        {
            disBtn.onClick.RemoveListener(OnDisClick);
        }
    }

    private void OnButtonClickEvent()
    {
        if (OnButtonClick != null)
        {
            OnButtonClick();
        }
        // The window hides after the callback returns, so the callback still sees it active.
        gameObject.SetActive(false);
    }

    private void DisClick()
    {
        if (disBtn != null)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnDisClick()
    {
        if (disBtn != null)
        {
            //退回主页
            SingletonMono<LormeroWindowsController>.Instance.OnGroupButtonClick(PageID.LOCAL_MOVIE);
        }
    }


    private void OnDestroy()
    {
        Release();
    }
}    
