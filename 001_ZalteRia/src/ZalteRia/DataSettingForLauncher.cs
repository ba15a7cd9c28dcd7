/*
 * Launcher-platform settings: the constructor fills the inherited identifier fields with fixed
 * values, and the getters return server base URLs chosen from Info.systemEnvironment at call time.
 * GetServerUrl prefers a custom URL set through SetServerUrl, otherwise picks the environment's
 * host with an https or http scheme according to isHttps; GetAppMarketServerUrl and
 * GetPendanServerUrl reuse it. Each header call builds a new dictionary with a fresh BUSS_ID GUID.
 * An environment outside Prod, Gray and Test makes the URL getters return null.
 */
using System;
using System.Collections.Generic;
using IxvoRa;

namespace ZalteRia
{
    class DataSettingForLauncher : IDataSetting
    {
       
		/// <summary>
		/// X_UP_CLIENT_CHANNEL_ID and PACKIDS_SINGLEORDER are not assigned here, so the header
		/// below carries null for the former and the latter stays null.
		/// </summary>
		public DataSettingForLauncher()
		{
			APP_ID = "YOUR_APP_ID";
			APP_TYPE = "3";
			SOURCE_ID = "";

			TerminalId = "android";
			UIC_PLATFORM = "0024";
			APP_NAME = "LORMERO_VR";
			APP_VERSION = "81130306";
			APP_VERSION_CODE = "81130306";
			SECONDARY_TOKEN_VERSION = "2.0";
			DefaultRateType = "10";
			DefaultHFPayType = "2";
			GoodsTypeMovie = "LORMERO_PROGRAM";
			GoodsTypeShell = "LORMERO_SHELL";
			ResourceTypeMovie = "POMS_PROGRAM_ID";
			ResourceTypeShell = "POMS_SHELL_ID";
			CreateOrederMsgTypeMovie = "vrContent";
			CreateOrederMsgTypeMember = "vrOrder";
			SDKCEId = "YOUR_SDKCE_ID";
			CLIEND_ID = "YOUR_CLIENT_ID";
			PACKID = "1004902,1004901,1004921,1005121,1005101,1005122,1005123,1005124,1005125,1005126,1005127,1005128,1005129,1005130,1005131";
			KLormeroGameAppId = "108";
			KVivePortAppId = "111";
			KLormeroGamePackageName = "com.lormero.vrgame";
			KViveportPackageName = "com.htc.viveport.store";
			DataEnvironmentKey = "DataEnvironmentKey";
			EnvironmentPrd = "Prd";
			EnvironmentPre = "Pre";
			GoodsType = "LORMERO_PMS";
			CHANNEL = "";
			APP_LOGIN_ID = "YOUR_APP_LOGIN_ID";
			APP_KEY = "";
			SINGLE_VIDEO_PACKID = "1005122,1005121,1005101,1005221,1005201";

		}

		public override Dictionary<string, string> GetHttpHeader()
		{
			return _GetHttpHeader();
        }

        /// <summary>
        /// Builds a new dictionary on each call, so two calls give different BUSS_ID values;
        /// Dictionary.Add would throw on a repeated key, and the nine keys here are distinct.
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

        public override string GetAPIServerUrl()
        {
			// Prod and Gray share one API host; Test uses a separate host and port.
			switch (Info.systemEnvironment)
			{
				case SystemEnvironment.Prod:
					return "https://api.video-service.example/";
				case SystemEnvironment.Gray:
					return "https://api.video-service.example/";
				case SystemEnvironment.Test:
					return "http://203.0.113.125:9172/";
			}
			return null;
        }

        public override string GetSearchServerUrl()
        {
			switch (Info.systemEnvironment)
			{
				case SystemEnvironment.Prod:
					return "https://search.video-service.example/";
				case SystemEnvironment.Gray:
					return "https://search.video-service.example:8030/";
				case SystemEnvironment.Test:
					return "http://search.video-service.example:8030/";
			}
			return null;
		}
		/// <summary>
		/// Custom server URL; null or empty falls back to the environment table below.
		/// </summary>
		string customerUrl;

		/// <summary>
		/// Defaults to https; only GetServerUrl honours this flag, not the API, search or H5 URLs.
		/// </summary>
		bool isHttps = true;
		public override string GetServerUrl()
        {
			if (!string.IsNullOrEmpty(customerUrl))
			{
				return customerUrl;
			}
			switch (Info.systemEnvironment)
			{
				case SystemEnvironment.Prod:
					return isHttps ?"https://vr.video-service.example/":"http://vr.video-service.example/";
				case SystemEnvironment.Gray:
					return isHttps ?"https://test.video-service.example:8084/":"http://test.video-service.example:8084/";
				case SystemEnvironment.Test:
					return isHttps ? "https://203.0.113.121:381/":"http://203.0.113.121:381/";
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
		/// Returns GetServerUrl, so a custom server URL also replaces this one.
		/// </summary>
		public override string GetPendanServerUrl()
		{
			return this.GetServerUrl();
		}

		public override string GetAppMarketServerUrl()
		{
			return this.GetServerUrl();
		}

        public override string GetH5ServerUrl()
        {
			// The H5 URLs use plain http in every environment.
			switch (Info.systemEnvironment)
			{
				case SystemEnvironment.Prod:
					return "http://m.video-service.example/";
				case SystemEnvironment.Gray:
					return "http://m.video-service.example/";
				case SystemEnvironment.Test:
					return "http://203.0.113.121/";
			}
			return null;
        }
    }
}
