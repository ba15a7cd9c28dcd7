/*
 * Describes one event by its mgdbId and pId: titles, description, competition type and logo,
 * picture, start and end times, an isCombat flag, and two team slots carrying id, name, image and
 * score.
 */
using System;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

[Serializable]
public class MgdbIdInfo
{
	public string mgdbId;

	public string pId;

	public string title;

	public string viceTitle;

	public string description;

	public int competitionType;

	public string competitionLogo;

	public PictureVo img;

	public long startTime;

	public long endTime;

	public bool isCombat;

	public ConFrontTeam teamA;

	public ConFrontTeam teamB;
}

[Serializable]
public class ConFrontTeam
{
	public string id;

	public string name;

	public string image;

	/// <summary>
	/// The score is stored as text, not as a number.
	/// </summary>
	public string score;
}
