/*
 * Builds and caches the common request headers: the platform headers from DataSetting, overlaid
 * with the fields of LoginInfo when a user is logged in. Setting loginInfoJson replaces the login
 * data and clears the cache flag, so the next GetCommonHeader call rebuilds the headers.
 */
using System.Collections.Generic;
using IxvoRa;
using IxvoRa.Class;
using Newtonsoft.Json;


namespace ZalteRia
{
	public class HttpHeader
	{
		Dictionary<string, string> headerDic = new Dictionary<string, string>();
		public LoginInfo loginInfo = new LoginInfo();


		public string loginInfoJson
		{
			set {
				loginInfo = LoginInfo.JsonToLoginInfo(value);
				// userInfo keeps the raw JSON string, so once logged in it is sent as a header
				// too.
				loginInfo.userInfo = value;
				_isInit = false;
			}
		}
		bool _isInit  = false;
		public Dictionary<string, string> GetCommonHeader()
		{

			if (!_isInit)
			{
				_isInit = true;
				// The same dictionary instance is cleared and refilled, so callers already holding
				// it see the rebuilt contents.
				headerDic.Clear();
				Dictionary<string, string> dictionary = Singleton<ClassFactory>.Instance.dataSetting.GetHttpHeader();
				foreach (var item in dictionary)
				{
					headerDic.Add(item.Key, item.Value);
				}
				if (loginInfo.isLogin)
				{
					// Login fields go through JSON into string pairs, so each serialized LoginInfo
					// field, isLogin excluded, becomes a header that overrides a platform header
					// of the same name.
					string s = JsonConvert.SerializeObject(loginInfo);

					Dictionary<string, string> loginDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(s);
					foreach (var item in loginDic)
					{
						if (headerDic.ContainsKey(item.Key))
						{
							headerDic[item.Key] = item.Value;
						}
						else
						{
							headerDic.Add(item.Key, item.Value);
						}
					}
				}
			}
			return headerDic;
		}
	}
}
