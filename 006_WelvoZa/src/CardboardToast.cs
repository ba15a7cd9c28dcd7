/*
 * Shows a text message for a set time, two seconds by default, counting down in Update each frame.
 * When the count reaches zero, or on Hide, the text is cleared and the object is deactivated,
 * which also stops Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardBoardToast : MonoBehaviour
{
    public Text Text;
    private float TimeCount = 0;
    private void Update()
    {
        if (TimeCount <= 0)
        {
            TimeCount = 0;
            Text.text = null;
            gameObject.SetActive(false);
        }
        else
        {
            TimeCount -= Time.deltaTime;
        }

    }
    public void ShowToast(string hint, float time = 2f)
    {
        TimeCount = time;
        Text.text = hint;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        TimeCount = 0;
        Text.text = null;
        gameObject.SetActive(false);
    }
}
