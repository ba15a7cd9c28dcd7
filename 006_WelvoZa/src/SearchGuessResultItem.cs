/*
 * Shows one suggested search word, colors the leading characters it shares with the typed input,
 * and reports the word through a callback when its button is clicked. SetData stores the word and
 * the callback and then activates the object, which triggers OnEnable to attach the click
 * listener. OnDisable clears the word and the callback and detaches the listener, so a hidden item
 * keeps no stale data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ButtonHeadState = VRButtonSelect;

//猜你想搜索的选项item
public class SearchGuessResultItem : MonoBehaviour
{
    [HideInInspector]
    public string GuessSearchWord;
    public Text text;


    public Action<string> GuessSearchWordAction;//搜索被点击的回调
    private Button GuessWordButton;
    private ButtonHeadState headState;

    void Awake()
    {
        GuessWordButton = GetComponent<Button>();
        headState = GetComponent<ButtonHeadState>();
    }

    public void SetData(string guessWord, Action<string> action, string searchInputText)
    {
        GuessSearchWord = guessWord;
        GuessSearchWordAction = action;
        gameObject.SetActive(true);

        var textWithEllipis = UnityTextHelper.GetTextWithEllipsis(text, GuessSearchWord);
        if (textWithEllipis[0] == searchInputText[0])
        {
            // Example: input "abx" against "abc" matches at 0 and 1, so lastSameChar is 1, "ab" is
            // colored and "c" follows. If only the first character matches, it stays 0 and one
            // character is colored. The comparison uses the ellipsis-shortened text.
            int lastSameChar = 0;
            for (int i = 0; i < searchInputText.Length && i < textWithEllipis.Length; i++)
            {
                // The loop stops at the end of the shorter of the input and the suggestion.
                if (textWithEllipis[i] != searchInputText[i])
                    break;
                else
                    lastSameChar = i;
            }
            //指定一个下标，然后提取剩余给定字符数量的字符
            text.text = string.Format("<color=#22AAF7>{0}</color>{1}", textWithEllipis.Substring(0, lastSameChar + 1), textWithEllipis.Substring(lastSameChar + 1, (textWithEllipis.Length - (lastSameChar + 1))));
        }
        else
        {
            text.text = textWithEllipis;
        }
    }


    public void CloseItem()
    {
        gameObject.SetActive(false);
    }


    void OnClick()
    {
        // Resets the button's hover state before the callback runs.
        headState.OnPointerExit(null);
        GuessSearchWordAction?.Invoke(GuessSearchWord);
    }

    void OnEnable()
    {
        GuessWordButton.onClick.AddListener(OnClick);
    }


    void OnDisable()
    {
        GuessSearchWord = "";
        GuessSearchWordAction = null;
        GuessWordButton.onClick.RemoveListener(OnClick);
    }
}
