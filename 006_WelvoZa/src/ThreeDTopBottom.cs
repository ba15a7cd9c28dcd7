using UnityEngine;

/// <summary>
/// 3D top and bottom: the left eye mesh shows the top half of the picture and the right eye mesh
/// the bottom half; the centre mesh is hidden.
/// </summary>
public class ThreeDTopBottom : ThreeDLeftRight
{
    protected override Vector2 HalfScale => new Vector2(1f, 0.5f);
    // Texture v runs upward, so the top half starts at 0.5.
    protected override Vector2 LeftOffset => new Vector2(0f, 0.5f);
    protected override Vector2 RightOffset => new Vector2(0f, 0f);
}
