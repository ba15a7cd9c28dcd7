/// <summary>
/// Request types whose ToString builds a URL path suffix; with its defaults LivingMatchRequest
/// gives "/0/vr/1".
/// </summary>
public class LivingMatchRequest
{
    public string activity_type = "0";
    public string client = "vr";
    public string launguage = "1";
    public override string ToString()
    {
        return string.Format(
            "/{0}/{1}/{2}",
            activity_type, client, launguage);
    }
}
public class LivingRecommendRequest
{
    public string mgdbId;
    public string perid;
    public string appVersion;

    public override string ToString()
    {
        // The format has two slots, so the result is "/mgdbId/perid"; for example, values a and b
        // give "/a/b".
        return string.Format(
            "/{0}/{1}",  mgdbId, perid, appVersion);
    }
}
