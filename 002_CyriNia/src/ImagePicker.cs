/*
 * Singleton image store that keeps image bytes in one Cache keyed by URL, with setters that tune
 * the memory and disk trim limits of that Cache. The Cache is built with isEncryptValue false, so
 * URLs are used as keys without hashing and disk values are not AES-encrypted. Every image goes
 * through the Bytes type, so reads return the stored array or null. The Texture helpers convert to
 * PNG when storing and decode the bytes when reading.
 */
using MGPDataType = CyriNia.IXTALORDataType;
using IxvoRa.Async;
using System;
using UnityEngine;

namespace CyriNia
{
    public class ImagePicker : IxvoRa.Class.Singleton<ImagePicker>
    {
        private Cache _imagePickerCache;

        public ImagePicker()
        {
            // The fixed name means every construction maps to the same disk table.
            this._imagePickerCache = new Cache("ImagePickerForLormeRoVR", false);
        }

        // 内存限制

        /// <summary>
        /// 表示图片缓存的最大总耗费
        /// </summary>
        /// <param name="costLimit">单位Byte</param>
        public void SetMemoryCacheCostLimit(long costLimit)
        {
            // Memory limits are applied on the next SetObject or 5-second trim tick. A limit of 0
            // empties the memory cache at that point.
            this._imagePickerCache.memoryCache.costLimit = costLimit;
        }

        /// <summary>
        /// 表示图片的数量限制
        /// </summary>
        /// <param name="countLimit"></param>
        public void SetMemoryCacheCountLimit(int countLimit)
        {
            // Counts every image entry, whatever its size.
            this._imagePickerCache.memoryCache.countLimit = countLimit;
        }

        /// <summary>
        /// 表示超时时间
        /// </summary>
        /// <para name="ageLimit">单位秒</para>
        public void SetMemoryCacheAgeLimit(long ageLimit)
        {
            // Measured from each image's last read or write, not from when it was first stored.
            this._imagePickerCache.memoryCache.ageLimit = ageLimit;
        }

        // 同时设置消耗限制，数量限制，超时时间
        public void SetMemoryCacheLRU(long costLimit, int countLimit, long ageLimit)
        {
            this._imagePickerCache.memoryCache.costLimit = costLimit;
            this._imagePickerCache.memoryCache.countLimit = countLimit;
            this._imagePickerCache.memoryCache.ageLimit = ageLimit;
        }

        // 硬盘限制

        /// <summary>
        /// 表示图片缓存的最大总耗费
        /// </summary>
        /// <param name="costLimit">单位Byte</param>
        public void SetDiskCacheCostLimit(long costLimit)
        {
            // Disk limits are applied only by DiskCache's 60-second timer, so stored data can
            // exceed them until the next tick.
            this._imagePickerCache.diskCache.costLimit = costLimit;
        }

        /// <summary>
        /// 表示图片的数量限制
        /// </summary>
        /// <param name="countLimit"></param>
        public void SetDiskCacheCountLimit(int countLimit)
        {
            this._imagePickerCache.diskCache.countLimit = countLimit;
        }

        /// <summary>
        /// 表示超时时间
        /// </summary>
        /// <para name="ageLimit">单位秒</para>
        public void SetDiskCacheAgeLimit(long ageLimit)
        {
            // A value at or below the current timestamp in seconds enables age trimming on disk;
            // larger values, including the default, disable it.
            this._imagePickerCache.diskCache.ageLimit = ageLimit;
        }

        // 同时设置消耗限制，数量限制，超时时间
        public void SetDiskCacheLRU(long costLimit, int countLimit, long ageLimit)
        {
            this._imagePickerCache.diskCache.costLimit = costLimit;
            this._imagePickerCache.diskCache.countLimit = countLimit;
            this._imagePickerCache.diskCache.ageLimit = ageLimit;
        }

        /// <summary>
        /// 设置二进制的图片数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="imageBytes">二进制数据</param>
        /// <param name="isAsync">是否异步执行，为ture，表示异步存储到硬盘</param>
        public void SetImage(string url, byte[] imageBytes, bool isAsync = true)
        {
            // With isAsync true the bytes reach memory at once and disk later, and isExistImage
            // reports true immediately because memory is checked first.
            this._imagePickerCache.SetObject(url, imageBytes, MGPDataType.Bytes, isAsync);
        }

        // 获取图片二进制数据
        public byte[] GetImage(string url)
        {
            // A miss in both layers yields null, which casts to a null array.
            return (byte[])this._imagePickerCache.GetObject(url, MGPDataType.Bytes);
        }

        /// <summary>
        /// 异步获取二进制图片数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="action">action回调的bytes表示图片数据，可能为null</param>
        public void GetImageByAsync(string url, Action<byte[]> action)
        {
            // The cast runs inside the callback, which may fire before this method returns when
            // the image is already in memory.
            this._imagePickerCache.GetObjectByAsync(url, MGPDataType.Bytes, (bytes) =>
            {
                byte[] result = (byte[])bytes;
                action?.Invoke(result);
            });
        }

        // 清除缓存
        public void Clean()
        {
            // Empties both layers but keeps the disk table.
            this._imagePickerCache.RemoveAllObjects();
        }

        // 图片是否存在
        public bool isExistImage(string url)
        {
            // True as soon as either memory or disk has the URL.
            return this._imagePickerCache.ContainsObjectForKey(url);
        }

        // 以下为Texture的一些方法
        /// <summary>
        /// 设置Texture纹理，
        /// 由于Texture不能立即自动存储二进制数据，需要显式的指定存储的数据类型，图片用的是PNG格式
        /// </summary>
        /// <param name="url"></param>
        /// <param name="texture"></param>
        /// <param name="isAsync">是否异步执行，为ture，表示异步存储到硬盘</param>
        public void setTexture(string url, Texture2D texture, bool isAsync = true)
        {
            // 将纹理转换为PNG，
            byte[] bytes = texture.EncodeToPNG();
            // Encoding happens on the calling thread; only the disk write can move to a worker.
            this._imagePickerCache.SetObject(url, bytes, MGPDataType.Bytes, isAsync);
        }

        public Texture2D GetTexture(string url)
        {
            byte[] data = (byte[])this._imagePickerCache.GetObject(url, MGPDataType.Bytes);
            // The 10x10 size is only a starting size: LoadImage resizes the texture to the decoded
            // image.
            var texture = new Texture2D(10, 10);
            texture.LoadImage(data);
            return texture;
        }

        /// <summary>
        /// 异步获取Texture的二进制数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="action">action回调的bytes表示图片数据，可能为null</param>
        public void GetTextureDataByAsync(string url, Action<byte[]> action)
        {
            // Hands back the stored bytes rather than a Texture2D, through the same path as
            // GetImageByAsync.
            this._imagePickerCache.GetObjectByAsync(url, MGPDataType.Bytes, (bytes) =>
            {
                byte[] result = (byte[])bytes;
                action?.Invoke(result);
            });
        }
    }
}
