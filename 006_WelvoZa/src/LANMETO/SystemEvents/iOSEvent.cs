using UnityEngine;

namespace LANMETO.SystemEvents
{
    /// <summary>
    /// iOS switch recognition: the device reads its orientation from the gyro's gravity, so the
    /// gyro is turned on once.
    /// </summary>
    public static class iOSEvent
    {
        static bool inited;

        public static void Init()
        {
            if (inited)
            {
                return;
            }
            inited = true;
            Input.gyro.enabled = true;
        }
    }
}
