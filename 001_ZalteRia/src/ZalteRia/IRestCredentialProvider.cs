/*
 * Declares an Apply hook receiving a RestClient and its UnityWebRequest.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace ZalteRia
{
    /// <summary>
    /// Rest 请求验证提供者接口
    /// </summary>
    public interface IRestCredentialProvider
    {
        void Apply(RestClient client, UnityWebRequest request);
    }
}
