/*
 * Vertical settings menu; all behaviour comes from BaseVideoSetMenu.
 */
using UnityEngine;

public class VideoSetMenuVertical : BaseVideoSetMenu {
}
