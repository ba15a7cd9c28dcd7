using UnityEngine;
using WebP;
using System.Collections.Generic;
using System;
using IxvoRa.Class;

/// <summary>
/// Decoded WebP textures are cached in a static list, keyed by asset instance id and
/// reference-counted, so the same asset is decoded once.
/// </summary>
public class GlobalUtility : Singleton<GlobalUtility>
{
    /// <summary>
    /// Utility class for textures shared amongst multiple WebP Images, to save memory.
    /// </summary>
    private class SharedWebpTextureEntry
    {
        public string assetId;
        public Texture2D texture;
        public int refCount;
    };

    public byte[] Object2Byte(System.Object obj)
    {
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        System.Runtime.Serialization.IFormatter iFormatter =
                           new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        // obj's type must be serializable, or Serialize throws.
        iFormatter.Serialize(ms, obj);

        byte[] byteData = ms.ToArray();
        ms.Close();

        return byteData;
    }

    static List<SharedWebpTextureEntry> sharedWebpTextures = new List<SharedWebpTextureEntry>();
    /// <summary>
    /// We use this to try find any shared texture. If the asset is the same it
    /// is shared amongst all other instances.
    /// </summary>
    /// <param name="assetId"></param>
    /// <returns></returns>
    SharedWebpTextureEntry GetSharedWebpTextureEntry(string assetId)
    {
        // This is a linear search that returns the first match, or null when none matches.
        foreach (SharedWebpTextureEntry entry in sharedWebpTextures)
        {
            if (entry.assetId == assetId)
            {
                return entry;
            }
        }
        return null;
    }

    /// <summary>
    /// This will decrease the references of the shared texture and remove it from
    /// reference list if no one else is using it.
    /// </summary>
    /// <param name="sharedTexture"></param>
    void UnrefSharedWebpTexture(Texture2D sharedTexture)
    {
        if (sharedTexture == null)
        {
            return;
        }

        for (int i = 0; i < sharedWebpTextures.Count; ++i)
        {
            SharedWebpTextureEntry entry = sharedWebpTextures[i];
            // The entry is matched by texture reference and loses one reference per call. At zero
            // it leaves the cache, but the texture itself is not destroyed here.
            if (entry != null && entry.texture == sharedTexture)
            {
                entry.refCount--;
                if (entry.refCount <= 0)
                {
                    sharedWebpTextures.Remove(entry);
                }
                return;
            }
        }
    }

    /// <summary>
    /// When we switch to another shared texture we need to mark
    /// the old one as free and let others know that no one references it.
    /// </summary>
    protected void UnrefCurrentWebpTextureOnChange()
    {
        // Only in play mode. Each listed texture loses one reference, then the list is emptied.
        if (Application.isPlaying)
        {
            for (int j = 0; j < refSharedWebpTextures.Count; ++j)
            {
                UnrefSharedWebpTexture(refSharedWebpTextures[j]);
            }
            refSharedWebpTextures.Clear();
        }
    }

    /// <summary>
    /// Setting the shared WebP texture to the renderer. In our case it is not a renderer but a UI Image,
    /// so we make a Sprite from it and set the Image's sprite instead.
    /// </summary>
    /// <param name="sharedWebpTexture"></param>
    /// <returns>The created sprite</returns>
    protected Sprite SetWebpTextureFromShared(Texture2D sharedWebpTexture)
    {
        if (sharedWebpTexture != null)
        {
            // The texture can be shared amongst multiple renderers so we
            // must not release it.
            Sprite webpSprite = Sprite.Create(sharedWebpTexture, new Rect(uvRect.x * sharedWebpTexture.width, uvRect.y * sharedWebpTexture.height, uvRect.width * sharedWebpTexture.width, uvRect.height * sharedWebpTexture.height), Vector2.zero);
            oldUVRect = uvRect;
            return webpSprite;
        }
        return null;
    }

    /// <summary>
    /// The UVRect of how big you want the webp texture to take inside a sprite. Default is the whole sprite.
    /// </summary>
    public Rect uvRect = new Rect(0, 0, 1, 1);
    private Rect oldUVRect = new Rect(0, 0, 1, 1);

    /// <summary>
    /// List of all shared textures that we have to
    /// unref once we know we no longer use them.
    /// </summary>
    List<Texture2D> refSharedWebpTextures = new List<Texture2D>();

    /// <summary>
    /// Parse webp as Sprite type. How the webp texture/sprite should be used by the T Module.
    /// </summary>
    /// <param name="webpAsset"></param>
    public Sprite getCustomTextureFromWebp(TextAsset webpAsset)
    {
        Texture2D sharedWebpTexture = null;

        // The key is the TextAsset's instance id, so two different assets with identical bytes are
        // still decoded separately.
        string assetId = webpAsset.GetInstanceID().ToString();
        SharedWebpTextureEntry sharedWebpTextureEntry = GetSharedWebpTextureEntry(assetId);
        //Perform cleanup if the texture has been released out of context
        if (sharedWebpTextureEntry != null && sharedWebpTextureEntry.texture == null)
        {
            // A destroyed texture compares equal to null in Unity, so its stale entry is dropped
            // and the asset is decoded again below.
            sharedWebpTextures.Remove(sharedWebpTextureEntry);
            sharedWebpTextureEntry = null;
        }

        //Add reference and return the texture if it already exists
        if (sharedWebpTextureEntry != null)
        {
            // Every call adds one reference, including calls that hit the cache.
            sharedWebpTextureEntry.refCount++;
            sharedWebpTexture = sharedWebpTextureEntry.texture;
        }
        //Create the texture if it does not already exist
        else
        {
            // On failure null is returned and nothing is cached, so the next call tries to decode
            // again.
            sharedWebpTexture = Texture2DExt.CreateTexture2DFromWebP(webpAsset.bytes, false, true, out Status lastLoadResult, Texture2DExt.ScaleBy(1f));
            if (lastLoadResult != Status.Success)
            {
                return null;
            }
            sharedWebpTextureEntry = new SharedWebpTextureEntry
            {
                assetId = assetId,
                texture = sharedWebpTexture,
                refCount = 1
            };
            sharedWebpTextures.Add(sharedWebpTextureEntry);
        }

        Texture2D newTexture = sharedWebpTexture;
        // Old references are released only after the new one is taken, so re-requesting the same
        // texture never drops its count to zero in between.
        UnrefCurrentWebpTextureOnChange();
        // A new Sprite is created on every call, even when the texture comes from the cache.
        return SetWebpTextureFromShared(newTexture);
    }

    /// <summary>
    /// 将秒数转换为00:00:00格式
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    public string TransTimeSecondIntToString(Int64 second)
    {
        string str = "";
        // Expects non-negative seconds. Hours are not wrapped at 24: 3725 gives 01:02:05, and
        // 90000 gives 25:00:00.
        Int64 hAnd24 = second / 3600;
        Int64 mAnd60 = second % 3600 / 60;
        Int64 sAnd60 = second % 60;

        // Each part is padded to two digits. Hours of 100 or more keep all their digits.
        if (hAnd24 < 10)
        {
            str = str + "0" + hAnd24.ToString();
        }
        else
        {
            str += hAnd24.ToString();
        }


        str = str + ":";
        if (mAnd60 < 10)
        {
            str = str + "0" + mAnd60.ToString();
        }
        else
        {
            str += mAnd60.ToString();
        }

        str = str + ":";
        if (sAnd60 < 10)
        {
            str = str + "0" + sAnd60.ToString();
        }
        else
        {
            str += sAnd60.ToString();
        }

        return str;
    }


}
