/*
 * Builds audio clip and texture requests and runs them on StaticCoroutine. Each request's Send()
 * coroutine is awaited, then onSuccess or onError is chosen from the request's Success flag.
 * GetTexture always builds with the caching default of BuildTextureRequest.
 */
using IxvoRa.Class;    
using System;
using System.Collections;
using UnityEngine;

namespace ZalteRia
{
    public class UnityResourceClient
    {
        public AudioClipRequest BuildAudioClipRequest(string path, AudioType type)
        {
            var request = new AudioClipRequest(path, type);
            return request;
        }

        public TextureRequest BuildTextureRequest(string path,bool isCache =true)
        {
            var request = new TextureRequest(path, isCache);
            return request;
        }

        public void GetTexture(string path, Action<Texture2D> onSuccess, Action<string> onError)
        {
            var request = BuildTextureRequest(path);
            Logger.LogInfo($"Start GetTexture request, Url = {request.Path}");
            StaticCoroutine.StartCoroutine(SendTextureRequest(request, onSuccess, onError));
        }

        public void GetAudioClip(string path, AudioType type, Action<AudioClip> onSuccess, Action<string> onError)
        {
            var request = BuildAudioClipRequest(path, type);
            Logger.LogInfo($"Start GetAudioClip request, Url = {request.Path}");
            StaticCoroutine.StartCoroutine(SendAudioClipRequest(request, onSuccess, onError));
        }

        private IEnumerator SendAudioClipRequest(AudioClipRequest request, Action<AudioClip> onSuccess,
           Action<string> onError)
        {
            // Success, audioClip and error are read only after the request's coroutine has
            // finished.
            yield return request.Send();
            if (request.Success)
            {
                if (onSuccess != null)
                {
                    onSuccess(request.audioClip);
                }
            }
            else
            {
                if (onError != null)
                {
                    onError(request.error);
                }
            }
        }

        private IEnumerator SendTextureRequest(TextureRequest request, Action<Texture2D> onSuccess,
            Action<string> onError)
        {
            // Runs the download coroutine directly, so the image cache is not checked first and
            // the request's own callbacks are null. A successful download is still written to the
            // cache because caching is on by default.
            yield return request.Send();
            if (request.Success)
            {
                if (onSuccess != null)
                {
                    onSuccess(request.texture);
                }
            }
            else
            {
                if (onError != null)
                {
                    onError(request.error);
                }
            }
        }

    }
}
