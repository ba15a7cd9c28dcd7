/*
 * Pages a ScrollRect down one step per O key press. The step size comes from comparing the text's
 * height with the scroll view's height.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollTest : MonoBehaviour
{
    private ScrollRect scrollRect;
    public Text text;
    private float delta;
    // Start is called before the first frame update
    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();

        scrollRect.verticalNormalizedPosition = 1;

        float oneLineHeight = scrollRect.GetComponent<RectTransform>().sizeDelta.y;
        float viewHeight = text.GetComponent<RectTransform>().sizeDelta.y;

        // For example, a text 450 high in a view 100 high gives ceil(4.5) = 5 pages, so delta is
        // 0.2.
        int count = Mathf.CeilToInt(viewHeight/ oneLineHeight);

        Debug.Log(count);

        delta = 1.0f /count;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            scrollRect.verticalNormalizedPosition -= delta;
        }
    }
}
