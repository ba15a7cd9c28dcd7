/*
 * Notification named hide_mainScene_object that carries a single flag, ishow, to whatever observes
 * that name.
 */
using IxvoRa.Class;

/// <summary>
/// 显示(ishow 为 true)或隐藏主场景的画布与天空盒
/// </summary>
public class HideSceneObjMessage : AbstractNotificationMessage
{
    public bool ishow;

    public HideSceneObjMessage(bool ishow)
    {
        this.messageName = "hide_mainScene_object";
        this.ishow = ishow;
    }
}
