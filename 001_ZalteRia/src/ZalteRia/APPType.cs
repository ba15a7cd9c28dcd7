using UnityEngine;
using UnityEngine.Networking;

namespace ZalteRia
{
    /// <summary>
    /// Adding members changes the meaning of any stored ordinal values.
    /// </summary>
    public enum APPType
    {
        Mobile,
        Launcher,
        /// <summary>
        /// The phone VR app: the mobile settings.
        /// </summary>
        VRMarket = Mobile,
    }

}
