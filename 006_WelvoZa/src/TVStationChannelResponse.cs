/*
 * A channel reply holding the nowVomsId value plus lists of live entries and channel entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class TVStationChannelResponse
{
    public string  nowVomsId;
    public List<TVStationLiveData> liveList;
    public List<TVStationChannelData> dataList;
   
}
