/*
 * Logs the text, then hands it to the Android router's copyLink.
 */
using UnityEngine;

public class ClipboardHelper
{
    public static void copy(string _copyText)
    {
        Debug.Log("==================copy link" + _copyText);
        MGVRAndroidRouter.copyLink(_copyText);
    }
}
