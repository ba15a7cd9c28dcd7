using UnityEngine;

/// <summary>
/// 16:9, the screen mesh's own ratio.
/// </summary>
public class Ratio169PlayRatio : AbstractPlayRatio
{
    public override void SetRatio()
    {
        Reference.videoRatioTransform.localScale = Vector3.one;
    }
}
