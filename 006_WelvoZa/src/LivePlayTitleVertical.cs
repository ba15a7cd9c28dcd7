/*
 * Title bar whose SetLiveState shows exactly one of the live and replay icons, chosen by its flag.
 */
using UnityEngine;

public class LivePlayTitleVertical : BaseVideoPlayTitle
{
    /// <summary>
    /// 直播图标
    /// </summary>
    public GameObject LivingIcon;
    /// <summary>
    /// 回看图标
    /// </summary>
    public GameObject BackWatchIcon;

    public void SetLiveState(bool isLiving)
    {
        LivingIcon.SetActive(isLiving);
        BackWatchIcon.SetActive(!isLiving);
    }
}
