/*
 * Shows a Unity dialog with confirm and cancel buttons. Start wires each button once to whichever
 * callback Init last stored, so Init can run before or after Start and be called again to reuse
 * the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DoubleBtnDialog : MonoBehaviour
{
    public Text describeText;
    public Button confirmBtn;
    public Button cancleBtn;

    private Action onConfirmClick;
    private Action onCancelClick;

    private void Start()
    {
        confirmBtn?.onClick.AddListener(() => {
            onConfirmClick?.Invoke();
        });

        cancleBtn?.onClick.AddListener(() => {
            onCancelClick?.Invoke();
        });
    }

    public void Init(Action onConfirmClick, Action onCancelClick, string describeText = "")
    {
        this.onConfirmClick = onConfirmClick;
        this.onCancelClick = onCancelClick;
        // Null or empty text keeps the previous message; call ClearText to blank it.
        if (!string.IsNullOrEmpty(describeText)) { this.describeText.text = describeText; }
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

    private void OnDestroy()
    {
        // This removes every listener on these buttons, including any added by other code.
        confirmBtn?.onClick.RemoveAllListeners();
        cancleBtn?.onClick.RemoveAllListeners();
    }
}
