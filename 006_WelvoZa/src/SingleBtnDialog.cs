/*
 * One-button Unity dialog: Init stores a confirm callback and optional message, the button invokes
 * whichever callback is current, and Show/Hide toggle visibility.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SingleBtnDialog : MonoBehaviour
{
    public Text describeText;
    public Button confirmBtn;

    private Action onConfirmClick;

    void Start()
    {
        confirmBtn?.onClick.AddListener(() =>
        {
            // Read at click time, so Init may come before or after Start; with no callback, a
            // click does nothing.
            onConfirmClick?.Invoke();
        });
    }

    public void Init(Action onConfirmClick, string describeText = "")
    {
        this.onConfirmClick = onConfirmClick;

        // Null or empty text leaves the previous message in place; ClearText blanks it.
        if (!string.IsNullOrEmpty(describeText))
        {
            this.describeText.text = describeText;
        }
    }

    public void ClearText()
    {
        describeText.text = string.Empty;
    }

    public void ShowDialog()
    {
        gameObject.SetActive(true);
    }
    public void HideDialog()
    {
        gameObject.SetActive(false);
    }


    void OnDestroy()
    {
        confirmBtn?.onClick.RemoveAllListeners();
    }
}
