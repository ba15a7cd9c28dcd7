/*
 * Mobile-platform settings with the same shape as the launcher variant but its own fixed
 * identifiers, a single-order package list, and a GoodsType chosen once at construction from
 * Info.systemEnvironment. Other URLs are looked up per call; the API URL is the same in every
 * environment and GetH5ServerUrl always returns null. The custom URL and isHttps flag work as in
 * the launcher variant, except that isHttps only affects the Prod server URL.
 */
using System;
using System.Collections.Generic;
using IxvoRa;
using IxvoRa.Class;

namespace ZalteRia
{
    class DataSettingForMobile : IDataSetting
    {
		public DataSettingForMobile()
		{
			APP_NAME = "LORMERO_VR";

			APP_ID = "YOUR_APP_ID";

			TerminalId = "ios";


			CHANNEL = "0148";

			SDKCEId = "YOUR_SDKCE_ID";


			CLIEND_ID = "YOUR_CLIENT_ID";

			APP_VERSION_CODE = "81130305";

			APP_VERSION = "81130305";


			X_UP_CLIENT_CHANNEL_ID = "YOUR_CLIENT_CHANNEL_ID";

			UIC_PLATFORM = "0024";


			PACKID = "1004902,1004901,1004921,1005121,1005101,1005122,1005123,1005124,1005125,1005126,1005127,1005128,1005129,1005130,1005131,1005221,1005201,1005202";
			// A list of ids, while PACKID keeps its ids in one comma-separated string.
			PACKIDS_SINGLEORDER = new List<string>() { "1005122" ,"1005121","1005101","1005221","1005201" };


			// Evaluated only here, so changing Info.systemEnvironment after construction leaves
			// GoodsType as it was.
			GoodsType = Info.systemEnvironment == SystemEnvironment.Test ? "LORMERO_PLUS" : "LORMERO_PMS";

			FinishOrderUri = "mgpvr4phone://mgpvr4phone_aliypay";

		}

		public override string GetAPIServerUrl()
		{
			return "https://api.video-service.example/";
		}

		public override string GetAppMarketServerUrl()
		{
			return this.GetServerUrl();
		}

		public override Dictionary<string, string> GetHttpHeader()
		{
			return _GetHttpHeader();
		}

		public override string GetPendanServerUrl()
		{
			return this.GetServerUrl();
		}

		/// <summary>
		/// Test uses the same search host and port as Gray.
		/// </summary>
		public override string GetSearchServerUrl()
		{
			switch (Info.systemEnvironment)
			{
				case SystemEnvironment.Prod:
					return "https://search.video-service.example/";
				case SystemEnvironment.Gray:
					return "https://search.video-service.example:8030/";
				case SystemEnvironment.Test:
					return "https://search.video-service.example:8030/";
			}
			return null;
		}
		string customerUrl;

		bool isHttps = true;
		public override string GetServerUrl()
		{
			if (!string.IsNullOrEmpty(customerUrl))
			{
				return customerUrl;
			}
			// Gray and Test return http URLs whatever isHttps holds.
			switch (Info.systemEnvironment)
			{
				case SystemEnvironment.Prod:
					return isHttps ? "https://vr.video-service.example/" : "http://vr.video-service.example/";
				case SystemEnvironment.Gray:
					return "http://test.video-service.example:8084/";
				case SystemEnvironment.Test:
					return "http://203.0.113.121:381/";
			}
			return null;

		}
		public override void SetServerUrlIsHttps(bool isHttps)
		{
			this.isHttps = isHttps;
		}
		public override void SetServerUrl(string url)
		{
			this.customerUrl = url;
		}

		/// <summary>
		/// Same nine keys as the launcher header, with a new dictionary and a fresh BUSS_ID GUID on
		/// each call.
		/// </summary>
		public Dictionary<string, string> _GetHttpHeader()
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("APP-VERSION-CODE", this.APP_VERSION_CODE);
			dictionary.Add("appVersion", this.APP_VERSION);


			dictionary.Add("clientId", this.CLIEND_ID);
			dictionary.Add("channel", this.CHANNEL);
			dictionary.Add("SDKCEId", this.SDKCEId);
			dictionary.Add("X-UP-CLIENT-CHANNEL-ID", this.X_UP_CLIENT_CHANNEL_ID);

			dictionary.Add("BUSS_ID", Guid.NewGuid().ToString());

			dictionary.Add("appId", this.APP_ID);
			dictionary.Add("terminalId", this.TerminalId);
			return dictionary;
		}

        public override string GetH5ServerUrl()
        {
			return null;
        }
    }
}
