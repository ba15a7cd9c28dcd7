/*
 * A UI button that shows a label, wrapped in a rich-text color tag when a color is given, and
 * loads an optional background texture. On click it raises OnClickEvent with the stored page id
 * and the plain label text. SetData has to run first, because it stores the id and registers the
 * click listener that OnDestroy later removes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaldavioButtonItem : MonoBehaviour
{
    public delegate void OnClickDelegate(string id, string btnName);
    public event OnClickDelegate OnClickEvent;

    public Text nameText;
    public RawImage bgImage;
    public string pageId;

    private string btnName = "";
    public Button buttonOb;

    public string displayCondition;

    public void SetData(string displaytext, string imgPath, string pageid, string color, string condition = "")
    {
        btnName = displaytext;
        if(string.IsNullOrEmpty(color))
        {
            nameText.text = displaytext;
        }else
        {
            // For example, color "red" and text "Home" give "<color=red>Home</color>", while
            // btnName keeps the plain "Home".
            nameText.text = string.Format("<color={0}>{1}</color>", color, displaytext);
        }
     
        pageId = pageid;
        if (!string.IsNullOrEmpty(imgPath))
        {
            RequestCenter.GetTexture(imgPath, (Texture2D tex) =>
            {
                bgImage.texture = tex;
            });
        }

        buttonOb.onClick.AddListener(OnBtnClick);
        displayCondition = condition;
    }

    void OnBtnClick()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent(pageId, btnName);
        }
    }

    private void OnDestroy()
    {
        this.name = "";
        this.pageId = "";
        this.bgImage = null;
        this.buttonOb.onClick.RemoveListener(OnBtnClick);
        this.displayCondition = "";
    }
}
