/*
 * Declares a request with a typed Response and a coroutine-style Send method.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

namespace ZalteRia
{
    /// <summary>
    /// 请求接口
    /// </summary>
    public interface IRequest<TResponse>
    {
        TResponse Response { get; }
        IEnumerator Send();
    }
}
