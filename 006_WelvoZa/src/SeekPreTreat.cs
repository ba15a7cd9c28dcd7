/// <summary>
/// Seeks the source to the player's queued seek time once, then falls back to the normal
/// pre-treatment so later plays do not seek again.
/// </summary>
public class SeekPreTreat : AbstractPlayPreTreat
{
    public override void Seek()
    {
        if (videoPlayerSource != null)
        {
            videoPlayerSource.SeekPretreat();
        }
        Reference.ChangePlayPreTreat(PreTreatTypeEnum.Normal);
    }
}
