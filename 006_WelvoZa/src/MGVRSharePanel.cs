/*
 * The panel holds one program's share data, set by ConfigShareInfo, and wires its buttons only
 * while it is shown. Each platform button builds the link from the stored contId, mgdbId and
 * source, then passes it to the matching ShareManager call with the title, detail and cover. The
 * copy button passes only the link. ConfigShareInfo must run before a button is clicked; until
 * then the stored strings are null.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分享面板：先用 ConfigShareInfo 设定要分享的节目（标题、副标题、封面、节目ID、mgdbId、来源），
/// 再 ShowSharePannel 打开；各平台按钮把同一标题、描述、链接和封面交给 ShareManager。
/// </summary>
public class MGVRSharePanel : MonoBehaviour
{
    //微信好友
    public Button WechatFriend_Button;

    //朋友圈
    public Button WechatPengyouquan_Button;

    //微博
    public Button WeiBo_Button;

    //QQ
    public Button QQ_Button;

    //QQ空间
    public Button Qzone_Button;

    //复制地址
    public Button CopyUrl_Button;

    //关闭
    public Button Close_Button;

    /// <summary>
    /// These fields are stored by ConfigShareInfo and read at click time, so reconfiguring while
    /// the panel is open changes what the next click shares.
    /// </summary>
    private string shareTitle;
    private string shareDetail;
    private string shareImgUrl;
    private string contId;
    private string mgdbId;
    private PlaySourceEnum sourceEnum;

    /// <summary>
    /// 设置分享的节目信息
    /// </summary>
    public void ConfigShareInfo(string title, string detail, string imgUrl, string contId, string mgdbId, PlaySourceEnum sourceEnum)
    {
        this.shareTitle = title;
        this.shareDetail = detail;
        this.shareImgUrl = imgUrl;
        this.contId = contId;
        this.mgdbId = mgdbId;
        this.sourceEnum = sourceEnum;
    }

    /// <summary>
    /// 打开分享面板
    /// </summary>
    public void ShowSharePannel()
    {
        // Listeners are attached before the object is activated. HideSharePannel reverses this:
        // listeners come off, then the object is deactivated.
        AddListeners();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭分享面板
    /// </summary>
    public void HideSharePannel()
    {
        RemoveListeners();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 分享链接，与 BaseShareMenu 的格式相同：contId、mgdbId、来源类型
    /// </summary>
    private string GetShareLinkUrl()
    {
        // Example: contId "12", mgdbId "34" and a source whose value is 2 give shareVideoUrl +
        // "contId=12&mgdbId=34&type=2". The enum is written as its integer value.
        return BaseShareMenu.shareVideoUrl + "contId=" + contId + "&mgdbId=" + mgdbId + "&type=" + (int)sourceEnum;
    }

    private void OnWechatFriendButtonClick()
    {
        // Every platform call receives the same true argument; its meaning lies in ShareManager.
        SingletonSuperMono<ShareManager>.Instance.OnWechatFavouriteShare(shareTitle, shareDetail, GetShareLinkUrl(), true, shareImgUrl);
    }

    private void OnWechatPengyouquanButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnWechatMomentShare(shareTitle, shareDetail, GetShareLinkUrl(), true, shareImgUrl);
    }

    private void OnWeiBoButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnSinaShare(shareTitle, shareDetail, GetShareLinkUrl(), true, shareImgUrl);
    }

    private void OnQQButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnQQShare(shareTitle, shareDetail, GetShareLinkUrl(), true, shareImgUrl);
    }

    private void OnQzoneButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnQQZoneShare(shareTitle, shareDetail, GetShareLinkUrl(), true, shareImgUrl);
    }

    private void OnCopyUrlButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnLinkShare(GetShareLinkUrl());
    }

    /// <summary>
    /// 每次打开都先移除再添加，重复打开不会叠加监听
    /// </summary>
    private void AddListeners()
    {
        RemoveListeners();
        // The null-conditional skips any button left unassigned, so a panel missing some buttons
        // still opens.
        WechatFriend_Button?.onClick.AddListener(OnWechatFriendButtonClick);
        WechatPengyouquan_Button?.onClick.AddListener(OnWechatPengyouquanButtonClick);
        WeiBo_Button?.onClick.AddListener(OnWeiBoButtonClick);
        QQ_Button?.onClick.AddListener(OnQQButtonClick);
        Qzone_Button?.onClick.AddListener(OnQzoneButtonClick);
        CopyUrl_Button?.onClick.AddListener(OnCopyUrlButtonClick);
        // Close is wired to HideSharePannel, which removes every listener, including this one.
        Close_Button?.onClick.AddListener(HideSharePannel);
    }

    /// <summary>
    /// RemoveListener on a delegate that was never added does nothing, so this is fine to call
    /// before the first AddListeners.
    /// </summary>
    private void RemoveListeners()
    {
        WechatFriend_Button?.onClick.RemoveListener(OnWechatFriendButtonClick);
        WechatPengyouquan_Button?.onClick.RemoveListener(OnWechatPengyouquanButtonClick);
        WeiBo_Button?.onClick.RemoveListener(OnWeiBoButtonClick);
        QQ_Button?.onClick.RemoveListener(OnQQButtonClick);
        Qzone_Button?.onClick.RemoveListener(OnQzoneButtonClick);
        CopyUrl_Button?.onClick.RemoveListener(OnCopyUrlButtonClick);
        Close_Button?.onClick.RemoveListener(HideSharePannel);
    }
}
