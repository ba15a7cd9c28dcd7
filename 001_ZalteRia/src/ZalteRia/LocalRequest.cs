/*
 * Loads a local resource with the legacy WWW API inside a coroutine and converts it to the
 * requested type. It exposes Success, Error and Response for the caller to read once the coroutine
 * has finished; there are no callbacks. In the Windows editor, AudioClip paths ending in .mp3 are
 * redirected before loading.
 */
using IxvoRa.Class;
using System;
using System.Collections;
using UnityEngine;

namespace ZalteRia
{
    public class LocalRequest<T> : IRequest<T>
        where T : class
    {
        public LocalRequest(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
        public bool Success { get; private set; }
        public string Error { get; private set; }
        public T Response { get; private set; }

        public IEnumerator Send()
        {
            Logger.LogInfo($"[Send]: Start to send request to get local resource of path '{Path}'");

            // In the Windows editor the path is first rewritten, with .mp3 audio mapped to a .wav
            // sibling. The resource is then loaded from the resulting path.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                var type = typeof(T);
                if (type == typeof(AudioClip) && Path.EndsWith(".mp3"))
                {
                    var mp3FormattedPath = Singleton<LocalClient>.Instance.GetFormattedPath(Path);
                    // For example, a formatted "sfx/hit.mp3" becomes "sfx/hit.wav". If no .wav
                    // exists but the .mp3 does, the .mp3 path is kept; if neither exists, the .wav
                    // path is still used.
                    var wavFormattedPath = mp3FormattedPath.Substring(0, mp3FormattedPath.LastIndexOf(".")) + ".wav";
                    if (!System.IO.File.Exists(Singleton<LocalClient>.Instance.GetFormattedPath(wavFormattedPath)))
                    {
                        if (System.IO.File.Exists(Singleton<LocalClient>.Instance.GetFormattedPath(mp3FormattedPath)))
                        {
                            wavFormattedPath = mp3FormattedPath;
                        }
                    }
                    // The chosen path is rewritten with LocalClient's file prefix. Other types and
                    // platforms load Path unchanged.
                    Path = Singleton<LocalClient>.Instance.AppendFilePrefix(wavFormattedPath);
                }
            }

            using (var www = new WWW(Path))
            {
                yield return www;

                // A finished download with no error but zero bytes still counts as failure, and
                // Response stays null.
                Success = www == null ? false : www.isDone && www.error == null && www.bytes.Length > 0;
                Error = www == null ? string.Empty : www.error;
                if (!Success)
                {
                    Logger.LogError($"[Send]: Get local resource error, www.IsDone={www.isDone}, www.Error={www.error}");
                }
                else
                {
                    Response = BuildResponse(www);
                }
            }
        }

        /// <summary>
        /// string, Texture2D and AudioClip use WWW's own accessors. Any other T goes through
        /// Convert.ChangeType on the text, and the as-cast yields null when the result is not a T.
        /// </summary>
        private T BuildResponse(WWW www)
        {
            var resultType = typeof(T);
            if (resultType == typeof(string))
            {
                return www.text as T;
            }
            else if (resultType == typeof(Texture2D))
            {
                return www.texture as T;
            }
            else if (resultType == typeof(AudioClip))
            {
                return www.GetAudioClip() as T;
            }
            else
            {
                return Convert.ChangeType(www.text, resultType) as T;
            }
        }
    }
}
