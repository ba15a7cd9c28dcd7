using UnityEngine;

/// <summary>
/// The video's own aspect ratio (16:9 while its size is not known yet). The screen mesh itself is
/// 16:9, so the ratio transform's width is stretched by ratio / (16 / 9).
/// </summary>
public class RatioDefaultPlayRatio : AbstractPlayRatio
{
    public override void SetRatio()
    {
        float ratio = 16f / 9f;
        JalreLiaPlayer player = Reference.mediaPlayer;
        if (player != null && player.GetCurrentMediaPlayer() != null)
        {
            float width = player.GetWidth();
            float height = player.GetHeight();
            if (width > 0 && height > 0)
            {
                ratio = width / height;
            }
        }
        Reference.videoRatioTransform.localScale = new Vector3(ratio / (16f / 9f), 1f, 1f);
    }
}
