/*
 * Abstract contract for platform settings: public fields for app identifiers, package and goods
 * codes and header values that subclasses fill in their constructors, plus abstract getters for
 * the header dictionary and the server base URLs and setters for a custom server URL and its
 * scheme. DataSetting both inherits it and wraps one instance of it, forwarding each abstract
 * call.
 */
using System;
using System.Collections.Generic;

namespace ZalteRia
{
    public abstract class IDataSetting
    {
        public string APP_NAME;

        public string APP_ID;

        public string TerminalId;

        public string CHANNEL;

        public string SDKCEId;

        public string CLIEND_ID;

        public string APP_VERSION_CODE;

        public string APP_VERSION;

        public string X_UP_CLIENT_CHANNEL_ID;

        public string UIC_PLATFORM;

        public string PACKID;

        public List<string> PACKIDS_SINGLEORDER;

        public string GoodsType;

        public string PROVINCECODE;

        public string FinishOrderUri;

        public string APP_TYPE;
        public string SOURCE_ID;
        public string APP_LOGIN_ID;
        public string APP_KEY;
        public string SINGLE_VIDEO_PACKID;

        /// <summary>
        /// The only field with an initializer; the launcher constructor assigns the same value
        /// again.
        /// </summary>
        public String SECONDARY_TOKEN_VERSION = "2.0";

        public  string DefaultRateType;

		public string DefaultHFPayType;
		public string GoodsTypeMovie;
		public string GoodsTypeShell;
        public string ResourceTypeMovie;
        public string ResourceTypeShell;
		public string CreateOrederMsgTypeMovie;
		public string CreateOrederMsgTypeMember;



		public string KLormeroGameAppId;
		public string KVivePortAppId;
        public string KLormeroGamePackageName;
        public string KViveportPackageName;

        public string DataEnvironmentKey;
        public string EnvironmentPrd;
        public string EnvironmentPre;

        /// <summary>
        /// Both platform implementations build a new dictionary per call; DataSetting keeps the
        /// first one it receives.
        /// </summary>
        public abstract Dictionary<string, string> GetHttpHeader();


        public abstract string GetAPIServerUrl();

        /// <summary>
        /// In both platform implementations a non-empty URL set through SetServerUrl is returned
        /// before the environment table is consulted.
        /// </summary>
        public abstract string GetServerUrl();

        public abstract void SetServerUrlIsHttps(bool isHttps);

        public abstract void SetServerUrl(string url);

        public abstract string GetSearchServerUrl();

        public abstract string GetAppMarketServerUrl();

        public abstract string GetPendanServerUrl();


        public abstract string GetH5ServerUrl();
    }
}
