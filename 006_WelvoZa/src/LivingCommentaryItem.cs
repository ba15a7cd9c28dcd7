/*
 * Renders one commentary entry: its title, and either up to two narrator names with portraits or
 * one commentary picture, chosen by commentaryType. Pictures load asynchronously and are assigned
 * in callbacks. A selection mark follows the playing video and is set again on pointer release.
 * Highlight events start or reset the title's scrolling.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class LivingCommentaryItem : ItemBase<LivingCommentaryData>, IPointerDownHandler, IPointerUpHandler
{
    public Text title;
    public Text narratorInfo;
    public RawImage[] narratorImg;
    public RawImage commontaryImg;
    public GameObject selectImg;
    private Action<LivingCommentaryData> onItemClick;

    public override void SetData(LivingCommentaryData data)
    {
        // Assigns the highlight handler again on every SetData, replacing the earlier one.
        OnHighLightEvent.Get(gameObject, false).onHighLight = OnButtonHighLight;
        Data = data;
        title.text = data.name;
        // Type "0" shows narrators and "1" shows the commentary picture. Any other value returns
        // here, so the selection mark is left as it was.
        switch (data.commentaryType)
        {
            case "0":
                FillNarrtorInfo(data);
                break;
            case "1":
                FillCommontaryImg(data);
                break;
            default:
                return;
        }

        SetButtonUnSelect();
        // The mark shows only when this entry's pID equals the current video's contId.
        if (data.pID == VideoSourceAdapter.GetCurrentVideo()?.contId)
        {
            SetButtonSelect();
        }
    }

    /// <summary>
    /// 设置选中
    /// </summary>
    public void SetButtonSelect()
    {
        selectImg.SetActive(true);
    }

    public void SetButtonUnSelect()
    {
        selectImg.SetActive(false);
    }

    public void SetOnItemClick(Action<LivingCommentaryData> onItemClick)
    {
        this.onItemClick = onItemClick;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    /// <summary>
    /// A null narrator list returns before anything is hidden. Otherwise every portrait slot is
    /// hidden first, and only slots whose picture arrives are shown again. Names are joined by a
    /// space, so narrators A, B and C give "A B".
    /// </summary>
    void FillNarrtorInfo(LivingCommentaryData data)
    {
        if (data.narratorInfo == null)
        {
            return;
        }

        commontaryImg.gameObject.SetActive(false);
        string narratorNameStr = string.Empty;
        for (int i = 0; i < narratorImg.Length; i++)
        {
            narratorImg[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < data.narratorInfo.Count && i < 2; i++)
        {
            // 这里一直取到的是最后一个 LAMBDA闭包现在好像是按引用进去的 按引用传递 所以要拷贝个临时的去给他引用
            narratorNameStr += i == 0 ? data.narratorInfo[i].portraitName : " " + data.narratorInfo[i].portraitName;
            int temp = i;
            HTTPController.Instance.GetPicture(data.narratorInfo[i].portraitUrl, (texture2D) =>
            {
                narratorImg[temp].texture = texture2D;
                narratorImg[temp].gameObject.SetActive(true);
            });
        }

        narratorInfo.text = narratorNameStr;
    }

    /// <summary>
    /// Hides all portraits and clears the narrator text, so nothing from a narrator-type entry
    /// stays visible.
    /// </summary>
    void FillCommontaryImg(LivingCommentaryData data)
    {
        commontaryImg.gameObject.SetActive(true);
        for (int i = 0; i < narratorImg.Length; i++)
        {
            narratorImg[i].gameObject.SetActive(false);
        }

        HTTPController.Instance.GetPicture(data.commentaryImg, (texture2D) => { commontaryImg.texture = texture2D; });
        narratorInfo.text = string.Empty;
    }

    /// <summary>
    /// On enter over this object, the title starts scrolling from its current y. On any other
    /// event, it is moved back to x = 0 only if its x or z is off zero.
    /// </summary>
    private void OnButtonHighLight(GameObject go, bool isEnter)
    {
        Debug.LogError(go.name);
        if (isEnter && go == gameObject)
        {
            title.GetComponent<RollText>().Begin(title.rectTransform.anchoredPosition3D.y);
        }
        else
        {
            if (title.rectTransform.anchoredPosition3D != new Vector3(0, title.rectTransform.anchoredPosition3D.y, 0))
            {
                title.GetComponent<RollText>().Reset(new Vector2(0, title.rectTransform.anchoredPosition3D.y));
            }
        }
    }

    /// <summary>
    /// The callback runs first so the cell can clear every mark; only then does this item mark
    /// itself.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        onItemClick?.Invoke(Data);
        SetButtonSelect();
    }
}
