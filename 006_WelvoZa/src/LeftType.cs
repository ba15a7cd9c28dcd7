/// <summary>
/// What the left list of the filter window shows: the channels, or the categories of one channel.
/// </summary>
public enum LeftType
{
    Channel,
    Other,
}
