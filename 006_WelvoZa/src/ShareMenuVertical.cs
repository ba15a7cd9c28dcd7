/*
 * Share menu that also shows the user's favorite state on its Collect icon and labels the icon by
 * its selection.
 */
using UnityEngine.UI; 
using IxvoRa.Class;

public class ShareMenuVertical : BaseShareMenu
{
    /// <summary>
    /// 举报
    /// </summary>
    public Button Instrution_button;

    /// <summary>
    /// 播放设置
    /// </summary>
    public Button PlaySet_button;
    
    /// <summary>
    /// 收藏
    /// </summary>
    public IconItem Collect;

    void CheckUserFavorites()
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            VideoWindowManager.Instance.CheckUserFavorites((bool hasFavorite) =>
            {
                VideoWindowManager.Instance.SettingController.IsCollected = hasFavorite;
                Collect.ChangeSelectState(hasFavorite);
                Collect.Name.text = Collect.IsSelected ? "已收藏" : "收藏";
            });
        }
    }
    
    /// <summary>
    /// The cached IsCollected is applied at once. For logged-in users, the favorites check callback
    /// then updates the stored setting, the icon and the label.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        CheckUserFavorites();
        Collect.ChangeSelectState(VideoWindowManager.Instance.SettingController.IsCollected);
        Collect.Name.text = Collect.IsSelected ? "已收藏": "收藏";
    }
}
