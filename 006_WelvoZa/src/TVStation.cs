/*
 * Channel, live and program records for a TV station view. Channel times are strings, while
 * program entries keep long times together with hour strings.
 */
using System;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

[Serializable]
public class TVStationChannelData
{
	public string name;
	
	public string pID;
	
	public string nowPlaying;
	
	public PictureVo h5pics;
	
	public string startTime;
	
	public string endTime;
}

[Serializable]
public class TVStationLiveData
{
	public string name;

	public string vomsID;
}

/// <summary>
/// Not Serializable, unlike the channel and live types.
/// </summary>
public class TVStationProgramData
{
	public string contName;
	
	public string pID;
	
	public long startTime;

	public string startHours;
	
	public long endTime;

	public string endHours;
}

public class TVStationProgramDateData
{
	public DateTime dateTime;
}
