/*
 * Scene object names of the root canvases for the saloon UI, head, dialog and theatre windows.
 */
using UnityEngine;

public class GlobalObjectName
{
    public const string SALOON_UI_ROOT = "UICanvas";
    public const string HEAD_ROOT = "HeadCanvas";
    public const string DIALOG_ROOT = "DialogCanvas";
    public const string THEATRE_UI_ROOT = "TheatreWindow";
}
