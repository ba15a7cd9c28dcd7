using UnityEngine;

/// <summary>
/// Screen size 110%: the video scale transform is scaled by 1.1f.
/// </summary>
public class Scale110PlayScale : AbstractPlayScale
{
    public override void SetScale()
    {
        Reference.videoScaleTransform.localScale = Vector3.one * 1.1f;
    }
}
