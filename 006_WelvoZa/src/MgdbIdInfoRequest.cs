/// <summary>
/// A request whose path is "/" followed by mgdbId, so "42" gives "/42"; the format uses only
/// mgdbId.
/// </summary>
public class MgdbIdInfoRequest
{
    public string mgdbId;
    public string appVersion;
    public override string ToString()
    {
        return string.Format(
           "/{0}",  mgdbId, appVersion);
    }
}
