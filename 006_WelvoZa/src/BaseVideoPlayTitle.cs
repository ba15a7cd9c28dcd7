using UnityEngine; 
using UnityEngine.UI; 

/// <summary>
/// Shared title bar for the player pages: back, settings and headset buttons plus the video name.
/// </summary>
public class BaseVideoPlayTitle:BaseMenu
{
    /// <summary>
    /// 关闭页面
    /// </summary>
    public Button Back_Button;
    /// <summary>
    /// 打开设置页
    /// </summary>
    public Button Set_Button;
    /// <summary>
    /// 视频名称
    /// </summary>
    public Text VideoName;
    /// <summary>
    /// 切换眼镜
    /// </summary>
    public Button Cardboard_Button;
    /// <summary>
    /// 锁屏状态的屏蔽ui，，屏蔽掉输入事件，在控制器上的返回按键需要处理事件
    /// </summary>
    public GameObject LockMaskUI;

    public override void Init()
    {

    }

    /// <summary>
    /// 刷新名称
    /// </summary>
    public virtual void RefreshInfo(string name)
    {
        //英文名称加空格解决中英文引号结尾截断问题，修改预制体不生效，先改代码
        VideoName.text = name.Replace(" ", NonBreakingSpaceTextComponent.no_breaking_space);
    }

    public override void Release()
    {
    }
}
