/*
 * Loads an image into a Texture2D from the image cache or by download, decoding WebP data with the
 * WebP library and other formats with Unity's own loaders. Send(success, failed) stores the
 * callbacks. With caching on, it reads an existing cached image asynchronously, or else starts the
 * Send() coroutine. With caching off, the download starts only when NetWorkManager reports a
 * connection. The coroutine downloads and decodes the image, writes the bytes or the texture back
 * to the cache when caching is on, and passes the texture and byte count to success.
 */
using WelvoZa.NetWork;
using IxvoRa.Class;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using WebP;

namespace ZalteRia
{
    public class TextureRequest
    {
        public TextureRequest(string path , bool isCache = true)
        {
            this.Path = path;
            _isCache = isCache;
        }

        public Texture2D texture { get; set; }

        public string Path;

        public bool Success
        {
            // True unless a download has failed; cache reads and the offline path never set error.
            get { return string.IsNullOrEmpty(error); }
        }

        public string error;

        private Action<Texture2D, int> _success;
        private Action<string> _failed;

        public void Send(Action<Texture2D, int> success,Action<string> failed)
        {
            _success = success;
            _failed = failed;
            if(_isCache)
            {
                var cache = Singleton<ClassFactory>.Instance.cacheManager.imagePicker;
                if (cache.isExistImage(Path))
                {
                    cache.GetImageByAsync(Path,(bytes)=>
                    {
                        // A null cached payload is reported as success with a null texture and a
                        // size of 0.
                        if(bytes==null)
                        {
                            _success?.Invoke(null, 0);
                            return;
                        }
                        if (IsWebp(bytes))
                        {
                            WebP.Error error = new WebP.Error();
                            texture = WebP.Texture2DExt.CreateTexture2DFromWebP(bytes, false, false, ref (error), null);
                            _success?.Invoke(texture, bytes.Length);
                             
                        }
                        else
                        {
                            // The 10x10 size is only a starting value; LoadImage resizes the
                            // texture to the decoded image's dimensions.
                            var t2d = new Texture2D(10, 10);
                            t2d.LoadImage(bytes);
                            texture = t2d;
                            _success?.Invoke(texture, bytes.Length);
                            
                        }
                         
                    });
                }
                else
                {
                    iEnumerator= Send();
                    StaticCoroutine.StartCoroutine(Send());
                }
            }
            else
            {
                var netConnected = SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect;
                if (netConnected)
                {
                    iEnumerator = Send();
                    StaticCoroutine.StartCoroutine(Send());
                }
                else
                {
                    _failed?.Invoke("No Internet");
                }
            }
        }

        /// <summary>
        /// Decides by URL extension, ignoring any query string; for example "pic.webp?v=2" yields
        /// true.
        /// </summary>
        private bool isWebP()
        {
            var t = Path.Split('?');
            return t[0].EndsWith(".webp");
        }

        /// <summary>
        /// Checks for the RIFF container tag in bytes 0-3 and the WEBP tag in bytes 8-11. Bytes 4-7
        /// hold the chunk size and are ignored, and any input shorter than 12 bytes is not WebP.
        /// </summary>
        private bool IsWebp(byte[] Data)
        {
            if (Data == null || Data.Length < 12)
                return false;
            if (Data[0] == 82 && // R
                Data[1] == 73 && // I
                Data[2] == 70 && // F
                Data[3] == 70 && // F
                Data[8] == 87 && // W
                Data[9] == 69 && // E
                Data[10] == 66 && // B
                Data[11] == 80 // P
            ) return true;
            return false;
        }
        public IEnumerator iEnumerator;
        private bool _isCache;
        /// <summary>
        /// Always downloads, whatever the cache holds. WebP bytes are decoded and cached as raw
        /// bytes; other formats take the handler's texture and are cached as a Texture2D.
        /// </summary>
        public IEnumerator Send()
        {
            using (UnityWebRequest www = new UnityWebRequest(Path))
            {

                www.downloadHandler = new DownloadHandlerTexture();
                yield return www.SendWebRequest();
                if (www.isHttpError == false && www.isNetworkError == false)
                {
                    var cache = Singleton<ClassFactory>.Instance.cacheManager.imagePicker;
                    var bytes = www.downloadHandler.data;
                    if (IsWebp(bytes))
                    {
                        WebP.Error error = new WebP.Error();
                        texture = WebP.Texture2DExt.CreateTexture2DFromWebP(www.downloadHandler.data, false, false, ref (error), null);
                        if (_isCache)
                        {
                            cache.SetImage(Path, bytes);
                        }
                    }
                    else
                    {
                        texture = DownloadHandlerTexture.GetContent(www);
                        if (_isCache)
                        {
                            cache.setTexture(Path, texture);
                        }
                    }

                    // The second callback argument is the number of bytes downloaded.
                    _success?.Invoke(texture, (int)www.downloadedBytes);
                }
                else
                {
                    error = String.Format("Error:{0} Path:{1}", www.error, Path);
                    _failed?.Invoke(error);
                }
            }
        }


    }
}
