/*
 * Shows a message on a background resized to the text's length. After about three seconds it
 * clears the text and destroys the canvas passed in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToastScript : MonoBehaviour
{
    public Image bgImage;
    public Text toastText;
    GameObject mToastCanvas;
    void Start()
    {
        
    }


    void Update()
    {
        
    }

    public void showToast(string message, GameObject toastCanvas)
    {
        toastText.text = message;
        RectTransform rt = bgImage.GetComponent<RectTransform>();
        Vector2 v = rt.rect.size;

        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, v.y);
        // Width is 30 units per character plus 50, so 5 characters give 200. Height is re-set to
        // its current value.
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, message.Length * 30 + 50);

        mToastCanvas = toastCanvas;
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        int timeCount = 3;
        while (timeCount > 0)
        {
            yield return new WaitForSeconds(1.0f);
            Debug.Log("Timer() timeCount=" + timeCount);
            timeCount--;


        }
        Debug.Log("Timer() timeCount over");
        toastText.text = "";
        // This destroys the canvas handed to showToast, not this component's own object.
        Destroy(mToastCanvas);
    }

}
