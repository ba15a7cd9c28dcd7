/// <summary>
/// A request whose path is "/" followed by vomsId, so "7" gives "/7".
/// </summary>
public class TVStationChannelRequest
{
    public string vomsId;
    public override string ToString()
    {
        return string.Format(
   "/{0}",
   vomsId);
    }
}
