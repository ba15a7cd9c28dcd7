using UnityEngine;

/// <summary>
/// Screen size 90%: the video scale transform is scaled by 0.9f.
/// </summary>
public class Scale90PlayScale : AbstractPlayScale
{
    public override void SetScale()
    {
        Reference.videoScaleTransform.localScale = Vector3.one * 0.9f;
    }
}
