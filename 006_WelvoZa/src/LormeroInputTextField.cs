using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VRKeyboard.Utils;

/// <summary>
/// Text field of the VR windows, typed into with the on-screen keyboard. Clicking it hands the
/// field's Text to the keyboard as its input text, sets the keyboard's length limit and shows the
/// keyboard at the position given to Init. While the field is empty its hint is shown instead.
/// </summary>
[RequireComponent(typeof(Text))]
public class LormeroInputTextField : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Raised each time the field is clicked, after the keyboard is shown.
    /// </summary>
    public Action OnLormeroInputFieldClickAction;

    private Text textComponent;
    private KeyboardManager keyboard;
    private int maxLength;
    private string hint = "";
    private Vector3 keyboardPosition;
    private bool showingHint;

    private Text TextComponent
    {
        get
        {
            if (textComponent == null)
            {
                textComponent = GetComponent<Text>();
            }
            return textComponent;
        }
    }

    /// <summary>
    /// The typed text; empty while the hint is shown.
    /// </summary>
    public string text
    {
        get { return showingHint ? "" : TextComponent.text ?? ""; }
        set
        {
            if (string.IsNullOrEmpty(value) && !IsTyping())
            {
                ShowHint();
            }
            else
            {
                showingHint = false;
                TextComponent.text = value ?? "";
            }
        }
    }

    /// <summary>
    /// Binds the field to a keyboard, clears it and shows the hint.
    /// </summary>
    public void Init(int maxLength, string hint, KeyboardManager keyboard, Vector3 keyboardPosition)
    {
        if (this.keyboard != null)
        {
            this.keyboard.onKeyboardShow -= OnKeyboardShow;
        }
        this.maxLength = maxLength;
        this.hint = hint ?? "";
        this.keyboard = keyboard;
        this.keyboardPosition = keyboardPosition;
        if (keyboard != null)
        {
            keyboard.onKeyboardShow += OnKeyboardShow;
        }
        ShowHint();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    /// <summary>
    /// Opens the keyboard on this field.
    /// </summary>
    public void OnClick()
    {
        if (showingHint)
        {
            showingHint = false;
            TextComponent.text = "";
        }
        if (keyboard != null)
        {
            keyboard.inputText = TextComponent;
            keyboard.maxInputLength = maxLength;
            keyboard.transform.localPosition = keyboardPosition;
            keyboard.ShowKeyBoard();
        }
        OnLormeroInputFieldClickAction?.Invoke();
    }

    /// <summary>
    /// The hint comes back when the keyboard closes on an empty field.
    /// </summary>
    private void OnKeyboardShow(bool isShow)
    {
        if (!isShow && keyboard.inputText == TextComponent && string.IsNullOrEmpty(TextComponent.text))
        {
            ShowHint();
        }
    }

    private bool IsTyping()
    {
        return keyboard != null && keyboard.inputText == TextComponent && keyboard.gameObject.activeSelf;
    }

    private void ShowHint()
    {
        showingHint = true;
        TextComponent.text = hint;
    }
}
