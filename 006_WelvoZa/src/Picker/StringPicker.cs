/*
 * A picker variant whose items show a string, written into a Text component on each item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Picker
{
    [AddComponentMenu("UI/Picker/StringPicker", 1030)]
    public class StringPicker : Picker<PickerItem, string, StringList>
    {
        protected override void SetParameter(PickerItem item, string param)
        {
            var text = item.GetComponent<Text>();
            if (text == null)
            {
                // Styling is applied only when the Text is created here; an existing Text keeps
                // its own settings.
                text = item.gameObject.AddComponent<Text>();
                text.resizeTextForBestFit = true;
                text.color = Color.black;
                text.alignment = TextAnchor.MiddleCenter;
            }
            text.text = param;
        }
    }
}
