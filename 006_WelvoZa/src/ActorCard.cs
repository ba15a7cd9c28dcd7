/*
 * Scroller cell that shows an actor's shortened name and photo. SetData sets the name and starts a
 * texture load on StaticCoroutine. Textures are cached by URL in the shared VideoInfoMenu.Pictures
 * dictionary, so a repeated URL is shown without a new request. Reset stops a pending load and
 * clears the cell.
 */
using System.Collections;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using LorroLin;

public class ActorCard : EnhancedScrollerCellView
{
    public RawImage Img;
    public Text Name;
    private string imgUrl;
    private Coroutine coroutine;

    public void SetData(string imgUrl, string name)
    {
        this.Name.text = FormatName(name);
        this.imgUrl = imgUrl;
        this.coroutine = StaticCoroutine.StartCoroutine(LoadTexture());
    }

    /// <summary>
    /// Names of up to four characters are kept as they are. Longer names keep their first three
    /// characters plus an ellipsis, e.g. "ABCDEF" becomes "ABC...".
    /// </summary>
    private string FormatName(string name)
    {
        if (name.Length <= 4)
        {
            return name;
        }
        else
        {
            return string.Format("{0}...", name.Substring(0, 3));
        }
    }

    private IEnumerator LoadTexture()
    {
        if (imgUrl != null)
        {
            if (VideoInfoMenu.Pictures.ContainsKey(imgUrl))
            {
                Img.texture = VideoInfoMenu.Pictures[imgUrl];
                // Width is fixed at 100 and height follows the texture's aspect ratio, e.g. a
                // 200×300 texture gives 100×150.
                Img.rectTransform.sizeDelta = new Vector2(100f, 100f * ((float)Img.texture.height / (float)Img.texture.width));
                yield return null;
            }
            else
            {
                yield return RequestCenter.GetTexture(imgUrl, delegate (Texture2D texture)
                {
                    Img.texture = texture;
                    Img.rectTransform.sizeDelta = new Vector2(100f, 100f * ((float)Img.texture.height / (float)Img.texture.width));
                    // Rechecks the key because the cache may have gained this URL while the
                    // request was running.
                    if (VideoInfoMenu.Pictures != null && !VideoInfoMenu.Pictures.ContainsKey(imgUrl))
                    {
                        VideoInfoMenu.Pictures.Add(imgUrl, texture);
                    }
                }, delegate (string error)
                {
                    LorroLin.MGPLogger.LogError(error);
                }, true);
            }
        }
    }

    /// <summary>
    /// The coroutine handle is kept so a load still in progress can be stopped before it writes
    /// into a cell that now holds other data.
    /// </summary>
    public void Reset()
    {
        if (coroutine != null)
        {
            StaticCoroutine.StopCoroutine(coroutine);
        }
        Name.text = null;
        Img.texture = null;
        imgUrl = null;
    }

}
