/// <summary>
/// What a click on an episode item of the theatre does: play the episode, or download it.
/// </summary>
public enum EpisodeItemClick
{
    Play,
    Download,
}
