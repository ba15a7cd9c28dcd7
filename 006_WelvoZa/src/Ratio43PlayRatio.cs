using UnityEngine;

/// <summary>
/// 4:3 on the 16:9 screen mesh: the width is narrowed to (4 / 3) / (16 / 9) = 0.75.
/// </summary>
public class Ratio43PlayRatio : AbstractPlayRatio
{
    public override void SetRatio()
    {
        Reference.videoRatioTransform.localScale = new Vector3((4f / 3f) / (16f / 9f), 1f, 1f);
    }
}
