using System;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;
using System.Collections.Generic;

[Serializable]
public class MovieDetailData
{
	public string name;

	public string pID;

	public string publishTime;

	public string duration;

	public string assetID;

	public string mediaSize;

	public string actor;

	public DisplayName displayName;

	public CopyRightVo copyRightVo;

	public string auth;

	public string programType;

	public string programTypeV2;

	public string detail;

	public string videoType;

	public string score;

	public subTxt subTxt;

	public Pics pics;

	public H5pics h5pics;

	public ShieldStrategy shieldStrategy;

	public Tip tip;

	/// <summary>
	/// Reuses the Tip type for a separate download tip.
	/// </summary>
	public Tip downloadTip;

	public DataAction action;

	/// <summary>
	/// Shares the DataAction type with action, but it is a distinct field.
	/// </summary>
	public DataAction actions;

	public FitArea fitArea;
}

/// <summary>
/// Each flag is false unless set, since bool defaults to false.
/// </summary>
[Serializable]
public class ShieldStrategy
{
	public bool allowBarrage;

	public bool allowComment;

	public bool allowRedPacket;

	public bool allowShare;

	public bool allowLike;
}

[Serializable]
public class H5pics
{
	public string lowResolutionH;

	public string lowResolutionV;

	public string highResolutionH;

	public string highResolutionV;
}

[Serializable]
public class CopyRightVo
{
	public string terminal;

	public string area;

	public string beginDate;

	public string endDate;
}

[Serializable]
public class DisplayName
{
	public string first;

	/// <summary>
	/// Unlike first, this holds several strings.
	/// </summary>
	public List<string> second;
}
