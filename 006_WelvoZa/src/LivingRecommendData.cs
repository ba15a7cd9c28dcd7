/*
 * Describes live recommendation entries. A base record holds the name, ids, picture and start and
 * end times. The commentary subtype adds an image, a type and narrators, and the explanation
 * subtype adds nothing. A container groups all three kinds in separate lists.
 */
using System;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;
using System.Collections.Generic;

[Serializable]
public class LivingCommentaryData : LivingRecommendData
{
	public string commentaryImg;

	public string commentaryType;

	public List<LivingNarratorInfo> narratorInfo;
}

/// <summary>
/// Adds no fields, but the container keeps these entries in their own typed list.
/// </summary>
[Serializable]
public class LivingExplanationData : LivingRecommendData
{

}

[Serializable]
public class LivingNarratorInfo
{
	public string portraitUrl;

	public string portraitName;
}

/// <summary>
/// Not marked Serializable, unlike the item types it holds.
/// </summary>
public class LivingRecommendContainerData
{
	public List<LivingRecommendData> livingRecommendDataList;
	
	public List<LivingExplanationData> livingExplanationDataList;
	
	public List<LivingCommentaryData> livingCommentaryDataList;
}

[Serializable]
public class LivingRecommendData
{
	public string name;

	public string subTitle;
	
	public string pID;

	public string mgdbId;

	public PictureVo h5pic;

	public long startTime;

	public long endTime;
}
