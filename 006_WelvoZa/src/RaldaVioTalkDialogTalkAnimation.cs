using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 溪酱对话脚本
/// </summary>
public class RaldaVioTalkDialogTalkAnimation : MonoBehaviour
{
    public Text TalkText;
    public void OpenRaldaVioTalkDialog(string content, float TextPlayTime = 0.5f)
    {
        //展示对话框的父物体
        this.gameObject.SetActive(true);
        //展示背景图片
        TalkText.rectTransform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        // Types the content out over TextPlayTime seconds. The earlier clear in
        // CloseRaldaVioTalkDialog makes each reopen type from an empty text.
        TalkText.DOText(content, TextPlayTime);
    }
    public void CloseRaldaVioTalkDialog()
    {
        // Cleared so the next DOText types the new content from an empty box.
        TalkText.text = "";
        //隐藏背景图片
        TalkText.rectTransform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        //隐藏对话框的父物体
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 延迟打开溪酱对话动画
    /// </summary>
    public void DelayOpenRaldaVioTalkDialog(string content, float TextPlayTime, float imageTransparencyTime = 0f, float imageDelayTime = 0f, float TextDelayTim = 0f)
    {
        //展示对话框的父物体
        this.gameObject.SetActive(true);
        //展示背景图片
        TalkText.rectTransform.parent.GetComponent<Image>().DOFade(1, imageTransparencyTime).SetDelay(imageDelayTime);
        // The fade runs from the alpha that CloseRaldaVioTalkDialog set to zero. The text delay is
        // separate, so typing can start before or after the background appears.
        TalkText.DOText(content, TextPlayTime).SetDelay(TextDelayTim);
    }
}
