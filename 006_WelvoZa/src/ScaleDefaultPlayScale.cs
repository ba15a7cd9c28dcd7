using UnityEngine;

/// <summary>
/// Screen size default (100%): the video scale transform is scaled by 1f.
/// </summary>
public class ScaleDefaultPlayScale : AbstractPlayScale
{
    public override void SetScale()
    {
        Reference.videoScaleTransform.localScale = Vector3.one * 1f;
    }
}
