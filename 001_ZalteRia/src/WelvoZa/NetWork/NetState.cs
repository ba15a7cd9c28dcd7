using UnityEngine;
namespace WelvoZa.NetWork
{
    /// <summary>
    /// notconnect is zero, so an unset NetState reads as no network.
    /// </summary>
    public enum NetState
    {
        /// <summary>
        /// 无网络>
        /// </summary>
        notconnect = 0,

        /// <summary>
        ///  无线网络
        /// </summary>
        wifi = 0x01,

        /// <summary>
        /// 移动网络
        /// </summary>
        localNet = 0x02

    }
}
