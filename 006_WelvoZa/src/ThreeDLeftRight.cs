using UnityEngine;

/// <summary>
/// 3D side by side: the left eye mesh shows the left half of the picture and the right eye mesh
/// the right half; the centre mesh is hidden.
/// </summary>
public class ThreeDLeftRight : AbstractPlayType
{
    protected virtual Vector2 HalfScale => new Vector2(0.5f, 1f);
    protected virtual Vector2 LeftOffset => new Vector2(0f, 0f);
    protected virtual Vector2 RightOffset => new Vector2(0.5f, 0f);

    public override void SetNormal()
    {
        ShowEyes(Reference.planeLeft, Reference.planeRight, Reference.planeCenter);
    }

    public override void SetPanorama()
    {
        ShowEyes(Reference.sphereLeft, Reference.sphereRight, Reference.sphereCenter);
    }

    public override void SetHalfPanorama()
    {
        ShowEyes(Reference.halfLeft, Reference.halftRight, Reference.halfCenter);
    }

    public override void SetFishEye()
    {
        ShowEyes(Reference.fisheyeLeft, Reference.fishEyeRight, Reference.fishEyeCenter);
    }

    public override void Set8K()
    {
        ShowEyes(Reference._8kLeft, Reference._8kRight, null);
    }

    /// <summary>
    /// The cube map mesh (slot 5) has no eye meshes.
    /// </summary>
    public override void SetCubemap()
    {
    }

    private void ShowEyes(GameObject left, GameObject right, GameObject center)
    {
        if (center != null)
        {
            center.SetActive(false);
        }
        left.SetActive(true);
        right.SetActive(true);
        Reference.SetShader(LeftOffset, HalfScale, RightOffset, HalfScale, left, right);
    }
}
