using UnityEngine;

/// <summary>
/// 2D: one centre mesh shows the whole picture; the left and right eye meshes are hidden. The 8K
/// mode has no centre mesh, so both eye meshes show the whole picture.
/// </summary>
public class TwoDPlayType : AbstractPlayType
{
    public override void SetNormal()
    {
        ShowCenter(Reference.planeLeft, Reference.planeRight, Reference.planeCenter);
    }

    public override void SetPanorama()
    {
        ShowCenter(Reference.sphereLeft, Reference.sphereRight, Reference.sphereCenter);
    }

    public override void SetHalfPanorama()
    {
        ShowCenter(Reference.halfLeft, Reference.halftRight, Reference.halfCenter);
    }

    public override void SetFishEye()
    {
        ShowCenter(Reference.fisheyeLeft, Reference.fishEyeRight, Reference.fishEyeCenter);
    }

    public override void Set8K()
    {
        Reference._8kLeft.SetActive(true);
        Reference._8kRight.SetActive(true);
        Reference.SetShader(Vector2.zero, Vector2.one, Vector2.zero, Vector2.one, Reference._8kLeft, Reference._8kRight);
    }

    /// <summary>
    /// The cube map mesh (slot 5) takes the whole picture as it is.
    /// </summary>
    public override void SetCubemap()
    {
    }

    private void ShowCenter(GameObject left, GameObject right, GameObject center)
    {
        left.SetActive(false);
        right.SetActive(false);
        center.SetActive(true);
        Reference.SetShader(Vector2.zero, Vector2.one, center);
    }
}
