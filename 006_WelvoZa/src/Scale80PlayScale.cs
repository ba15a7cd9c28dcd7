using UnityEngine;

/// <summary>
/// Screen size 80%: the video scale transform is scaled by 0.8f.
/// </summary>
public class Scale80PlayScale : AbstractPlayScale
{
    public override void SetScale()
    {
        Reference.videoScaleTransform.localScale = Vector3.one * 0.8f;
    }
}
