/*
 * Responses made of MgdbIdInfo lists: one list of matches, and three separate lists for
 * recommendations, explanations and commentary.
 */
using System.Collections.Generic;

public class LivingMatchResponse
{
    public List<MgdbIdInfo> livingMatchDataList;
}
public class LivingRecommendResponse
{
    public List<MgdbIdInfo> recommendList;
    public List<MgdbIdInfo> explanationList;
    public List<MgdbIdInfo> commentaryList;
}
