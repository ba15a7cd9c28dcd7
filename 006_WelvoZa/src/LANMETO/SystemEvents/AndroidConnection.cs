using UnityEngine;

namespace LANMETO.SystemEvents
{
    /// <summary>
    /// Calls from the engine to the Android activity that hosts Unity.
    /// </summary>
    public static class AndroidConnection
    {
        /// <summary>
        /// Finishes the hosting activity on Android; elsewhere the player quits.
        /// </summary>
        public static void UnityFinish()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                activity.Call("finish");
            }
            else
            {
                Application.Quit();
            }
        }
    }
}
