using LitJson;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;

namespace SolvaLin
{
    /// <summary>
    /// 项目版本信息
    /// </summary>
    public class Info
    {
        /// <summary>
        /// Gates every SolvaLin.Logger call. It is off by default, so those logs stay silent until
        /// enableLog(true) is called.
        /// </summary>
        internal static bool isOpenLog = false;

        public enum SystemPlatform
        {
            iOS,
            Android
        }

        public static string version
        {
            get
            {
                // Hardcoded SDK version string. Change it by hand on each release.
                return "1.1.6.0";
            }
        }

        public static void enableLog(bool isOpen) {
            isOpenLog = isOpen;
        }
    }
}
