/*
 * Serializable login data parsed from JSON with Unity's JsonUtility; isLogin records whether a
 * JSON string was parsed and is left out of Json.NET output.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;


namespace ZalteRia
{
	[Serializable]
	public class LoginInfo
	{
		public string areaId;

		public string clientCityId;

		public string userToken;

		public string userId;

		public string mobile;

		public string userNum;

		public string sign;

		public string userInfo;

		public string expiredOn;

		public string carrierCode;

		public string passId;

		public string loginType;

		public string provinceCode;



		public static LoginInfo JsonToLoginInfo(string json)
		{
			// A null string yields an empty instance with isLogin false; any parsed string sets
			// isLogin true.
			if (json == null) return new LoginInfo();
			LoginInfo loginInfo = new LoginInfo();
			loginInfo = UnityEngine.JsonUtility.FromJson<LoginInfo>(json);
			loginInfo.isLogin = true;
			return loginInfo;
		}

		[JsonIgnore]
		public bool isLogin = false;


	}
}
