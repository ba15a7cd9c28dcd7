/*
 * Loads a picture by path through HTTPController and shows it in the RawImage once a non-null
 * texture arrives while the RawImage still exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppStoreDetailRawImage : MonoBehaviour
{

    public RawImage raw;

    public void SetData(string picturePath)
    {
        HTTPController.Instance.GetPicture(picturePath, (texture) =>
        {
            if (texture != null && raw != null)
            {
                raw.texture = texture;
                raw.enabled = true;
            }
        }, 0, 0);
    }
}
