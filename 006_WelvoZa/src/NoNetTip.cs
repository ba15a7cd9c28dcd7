/*
 * Shows a one-button notice whose confirm click runs the callback given to Show; it stays open
 * until Hide is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NoNetTip : MonoBehaviour
{
    public Button confirm;

    Action onClick;

    public void Show(Action onClick)
    {
        this.onClick = onClick;

        gameObject.SetActive(true);
        // Listeners are replaced rather than added, so repeated Show calls leave a single handler.
        confirm.onClick.RemoveAllListeners();
        confirm.onClick.AddListener(OnButtonClick);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
        confirm.onClick.RemoveAllListeners();
    }
    void OnButtonClick()
    {
        onClick?.Invoke();
    }
}
