/*
 * Vertical title bar; all behaviour comes from BaseVideoPlayTitle.
 */
using UnityEngine;

public class VideoPlayTitleVertical : BaseVideoPlayTitle
{
}
