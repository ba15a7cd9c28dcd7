/*
 * Scrolls a Text sideways when its content does not fit. BeginRoll widens the rect until every
 * character is visible, then slides it left frame by frame and wraps it back to the original
 * width. Begin runs at most one roll coroutine at a time, and the Reset overloads stop it and
 * restore the saved size. With beAutoPointEnter set, a highlight hook starts and stops the roll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Text))]
public class RollText : MonoBehaviour
{
    private float Speed = 1;
    [Header("需要自动进入事件")]
    public bool beAutoPointEnter;
    public Text text;
    private Vector2 m_size;
    RectTransform ts;
    private Vector2 m_fitSize;
    Coroutine co;

    private void Start()
    {
        text = GetComponent<Text>();
        ts = GetComponent<RectTransform>();
        m_size = ts.sizeDelta;
        if (beAutoPointEnter)
        {
            OnHighLightEvent.Get(gameObject, false).onHighLight = OnButtonHighLight;
        }
    }

    void OnButtonHighLight(GameObject go, bool isEnter)
    {
        if (isEnter && go == gameObject)
        {
            Begin(text.rectTransform.anchoredPosition3D.y);
        }
        else
        {
            // Resets whenever a roll is running, and keeps the current y.
            if (co != null)
                Reset(new Vector2(0, text.rectTransform.anchoredPosition3D.y));
        }
    }

    IEnumerator BeginRoll(float yPos = 0)
    {
        // Waits one frame at a time until the generator reports a visible character count other
        // than -1.
        while (text.cachedTextGenerator.characterCountVisible == -1)
        {
            yield return new WaitForEndOfFrame();
        }

        if (text.text.Length > text.cachedTextGenerator.characterCountVisible)
        {
            while (text.text.Length > text.cachedTextGenerator.characterCountVisible)
            {
                // Grows the width by 20 units per frame (Speed is 1) until the whole string is
                // visible; text that already fits never rolls.
                ts.sizeDelta = new Vector2(ts.sizeDelta.x + Speed * 20, ts.sizeDelta.y);
                yield return new WaitForEndOfFrame();
            }
            m_fitSize = ts.sizeDelta;

            // Moves 1 unit per frame. Once x reaches minus the widened width, the text jumps to
            // the original width, so the loop keeps running until a Reset stops it.
            while (ts.anchoredPosition.x > -m_fitSize.x)
            {
                m_fitSize = ts.sizeDelta;
                ts.anchoredPosition3D = new Vector2(ts.anchoredPosition.x - Speed, yPos);
                yield return new WaitForEndOfFrame();

                if (ts.anchoredPosition.x <= -m_fitSize.x)
                {
                    ts.anchoredPosition = new Vector2(m_size.x, yPos);
                }
            }
        }
    }

    public void Begin(float yPos = 0)
    {
        if (co == null)
            co = StartCoroutine(BeginRoll(yPos));
    }


    public void Reset()
    {
        if (co != null)
        {
            StopCoroutine(co);
            co = null;
            ts.anchoredPosition = Vector2.zero;
            ts.sizeDelta = m_size;
        }
    }

    public void Reset(Vector2 pos)
    {
        if (co != null)
        {
            StopCoroutine(co);
            co = null;
            ts.anchoredPosition = pos;
            ts.sizeDelta = m_size;
        }
    }
}
