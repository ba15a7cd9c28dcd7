/// <summary>
/// Which list the more-movie window shows: "guess you like" or an ordinary category.
/// </summary>
public enum MoreMoviePage
{
    Other,
    GuessLike,
}
