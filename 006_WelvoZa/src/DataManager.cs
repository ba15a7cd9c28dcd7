/*
 * Keeps one shared instance, created on first access, that holds the current content and series
 * ids, play mode, video file and callback slots for network results. GetGuessYouLikeData hands a
 * request to HTTPController.
 */
using System;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DataManager
{
	private static DataManager _Instance;

	public static DataManager Instance
	{
		get
		{
			// Created only when first read, so every later access returns the same object and its
			// fields.
			if (_Instance == null)
			{
				_Instance = new DataManager();
			}
			return _Instance;
		}
	}

	public string contentID = "639201887";

	public string seriesID;

	public PlayActionType _PlayActionType = PlayActionType.PAT_Online;

	public string _VideoFile;

	public Action<string> OnReturnCodeFailed;

	public Action<ContentInfoData> OnContentInfoReveiced;

	public Action<SeriesPlayPointData> OnContentPlayPointReceived;

	public Action<List<PortalContentVO>> OnMovieRecommendReveiced;

	public Action<List<ContentData>> OnGuessYouLikeReveiced;

	public void GetGuessYouLikeData()
	{
		// Passes an empty string, 3 and null; no callback is given.
		HTTPController.Instance.GetGuessYouLike("", 3, null);
	}
}
