/*
 * Downloads an audio clip from a path as a coroutine: the caller builds it with a path and
 * AudioType, runs or yields Send, then checks Success and reads audioClip or error. Success only
 * tests that error is empty, so it also reads true before Send has finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace ZalteRia
{
    public class AudioClipRequest
    {
        public string Path;

        public string error;

        public AudioClipRequest(string path, AudioType audioType)
        {
            Path = path;
            type = audioType;
        }

        public AudioClip audioClip { get; set; }
        private AudioType type;
        public bool Success {
            get { return string.IsNullOrEmpty(error); }
        }

        public IEnumerator Send()
        {
            using (UnityWebRequest request = new UnityWebRequest(Path))
            {
                request.downloadHandler = new DownloadHandlerAudioClip(Path, type);

                yield return request.SendWebRequest();

                // On an HTTP or network error audioClip stays null and error records both the
                // request's message and the path.
                if (!request.isHttpError && !request.isNetworkError)
                {
                    audioClip = DownloadHandlerAudioClip.GetContent(request);
                }
                else
                {
                    this.error = $"Error:{request.error} Path:{Path}";
                }
            }

        }
    }
}
