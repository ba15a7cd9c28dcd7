/*
 * Pairs a TV station's live data with its list of channels.
 */
using System.Collections.Generic;
public class TVData
{
    public TVStationLiveData tVStationLiveData;
    public List<TVStationChannelData> tVStationChannelDatas;
}
