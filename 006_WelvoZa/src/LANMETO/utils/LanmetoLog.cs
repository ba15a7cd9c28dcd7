using UnityEngine;

namespace LANMETO.utils
{
    /// <summary>
    /// Log switch of the Lanmeto VR engine; its lines are written only while LogEnable is on.
    /// </summary>
    public static class LanmetoLog
    {
        public static bool LogEnable = false;

        public static void Log(string message)
        {
            if (LogEnable)
            {
                Debug.Log("[Lanmeto] " + message);
            }
        }
    }
}
