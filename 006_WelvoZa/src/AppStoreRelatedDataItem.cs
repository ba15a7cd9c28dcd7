/*
 * Shows one related app on the details page. It renames the object and sets the label from the
 * record, then loads the icon asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

/// <summary>
/// 应用详情页的相关推荐条目: 显示应用图标与名称
/// </summary>
public class AppStoreRelatedDataItem : MonoBehaviour
{
    public Text Name;
    public RawImage Icon;

    /// <summary>
    /// 为 true 时 SetData 把物体改名为应用名; 调用方自己命名时设为 false
    /// </summary>
    public bool needChangeName = true;

    public void SetData(Record data)
    {
        if (data == null)
        {
            // Null data leaves the item exactly as it was.
            return;
        }
        if (needChangeName)
        {
            gameObject.name = data.name;
        }
        if (Name != null)
        {
            Name.text = data.name;
        }
        // The texture is applied only when both it and the RawImage exist; a null texture keeps
        // the earlier picture.
        HTTPController.Instance.GetPicture(data.icon, (Texture2D texture) =>
        {
            if (Icon != null && texture != null)
            {
                Icon.texture = texture;
            }
        });
    }
}
