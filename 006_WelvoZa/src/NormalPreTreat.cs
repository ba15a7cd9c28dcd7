/// <summary>
/// Plays from where the player starts; nothing is done before playing.
/// </summary>
public class NormalPreTreat : AbstractPlayPreTreat
{
    public override void Seek()
    {
    }
}
