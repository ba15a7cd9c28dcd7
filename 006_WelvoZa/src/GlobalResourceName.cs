/*
 * Resource folder prefixes for windows and dialogs; each ends in a slash.
 */
using UnityEngine;

public class GlobalResourceName  {
    public const string WINDOW_RESOURCE_DIR = "Window/";
    public const string DIALOG_RESOURCE_DIR = "Dialog/";
}
