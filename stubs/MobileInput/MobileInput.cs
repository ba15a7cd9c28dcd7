// Stand-in for Mopsicus MobileInput (Mopsicus.Plugins): no native keyboard exists, so MobileInputField keeps
// its text in the InputField beside it (or in itself when there is none), holds its focus and visibility
// flags and raises no event by itself; MobileInput never reports a keyboard.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Mopsicus.Plugins
{
    public class MobileInput : MonoBehaviour
    {
        public delegate void ShowDelegate(bool isShow, int height);
        public static event ShowDelegate OnShowKeyboard;
        public static bool IsKeyboardShown => false;
    }

    public class MobileInputField : MonoBehaviour
    {
        public event Action OnReturnPressed;
        public event Action<bool> OnFocusChanged;

        public bool IsManualHideControl;
        public string CustomFont = "default";
        public bool IsWithDoneButton = true;
        public bool IsWithClearButton = true;

        private InputField inputField;
        private string stored = "";

        public InputField InputField => inputField != null ? inputField : (inputField = GetComponent<InputField>());
        public bool IsFocused { get; private set; }
        public bool Visible { get; private set; } = true;

        public string Text
        {
            get => InputField != null ? InputField.text : stored;
            set { if (InputField != null) InputField.text = value; else stored = value ?? ""; }
        }

        public void SetFocus(bool isFocus) => IsFocused = isFocus;
        public void SetVisible(bool isVisible) => Visible = isVisible;
    }
}
