using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads a picture into a RawImage: the place holder shows until the picture arrives. Every loaded
/// texture is a new one owned by the caller, kept in its cache list until ReleaseResource.
/// </summary>
public static class ImageLoader
{
    public static void Load(RawImage target, RawImage placeHolder, string url, List<Texture2D> textureCache)
    {
        if (target == null)
        {
            return;
        }

        if (placeHolder != null)
        {
            placeHolder.gameObject.SetActive(true);
        }

        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        // The request starts itself; the returned enumerator is not needed.
        RequestCenter.GetTexture(url, (texture) =>
        {
            if (texture == null)
            {
                return;
            }

            textureCache?.Add(texture);
            // The item may have been destroyed while the picture loaded.
            if (target == null)
            {
                return;
            }

            target.texture = texture;
            if (placeHolder != null)
            {
                placeHolder.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Destroys the textures loaded for one owner and empties its list.
    /// </summary>
    public static void ReleaseResource(List<Texture2D> textureCache)
    {
        if (textureCache == null)
        {
            return;
        }

        foreach (var texture in textureCache)
        {
            if (texture != null)
            {
                Object.Destroy(texture);
            }
        }

        textureCache.Clear();
    }
}
