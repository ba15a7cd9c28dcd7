// Replacement for VR Keyboard (VRKeyboard.Utils): the on-screen keyboard's logic. Typed keys are appended to
// inputText up to maxInputLength (0 or less: no limit), Backspace deletes, Enter raises OnEnterAction;
// every key that changes the text raises KeyCodeClickEvent with the new text. Show/Hide toggle the object.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace VRKeyboard.Utils
{
    public class KeyboardManager : MonoBehaviour
    {
        public bool isUppercase;
        public int maxInputLength;
        public Text inputText;
        public Action<string> OnEnterAction;
        public Action<bool> onKeyboardShow;
        public Action<string> KeyCodeClickEvent;

        private string buffer = "";

        public string Input
        {
            get => inputText != null ? inputText.text ?? "" : buffer;
            set { if (inputText != null) inputText.text = value; else buffer = value; }
        }

        public bool IsShowing => gameObject.activeSelf;

        // A key press: the character (upper-cased with caps lock on) is appended unless the text is full.
        public void GenerateInput(string s)
        {
            if (string.IsNullOrEmpty(s)) return;
            if (isUppercase) s = s.ToUpperInvariant();
            string text = Input;
            if (maxInputLength > 0 && text.Length + s.Length > maxInputLength) return;
            Input = text + s;
            KeyCodeClickEvent?.Invoke(Input);
        }

        public void Backspace()
        {
            string text = Input;
            if (text.Length == 0) return;
            Input = text.Substring(0, text.Length - 1);
            KeyCodeClickEvent?.Invoke(Input);
        }

        public void Clear()
        {
            if (Input.Length == 0) return;
            Input = "";
            KeyCodeClickEvent?.Invoke(Input);
        }

        public void CapsLock() => isUppercase = !isUppercase;

        public void Enter() => OnEnterAction?.Invoke(Input);

        public void ShowKeyBoard()
        {
            gameObject.SetActive(true);
            onKeyboardShow?.Invoke(true);
        }

        public void HideKeyBoard()
        {
            gameObject.SetActive(false);
            onKeyboardShow?.Invoke(false);
        }
    }
}
