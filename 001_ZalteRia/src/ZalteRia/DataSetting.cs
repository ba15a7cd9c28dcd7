/*
 * Facade over a platform-specific IDataSetting chosen once in the constructor from Info.appType:
 * Mobile gets DataSettingForMobile and Launcher gets DataSettingForLauncher. Each URL getter and
 * setter forwards to that instance. The header dictionary is fetched once and cached, so the
 * BUSS_ID GUID generated inside it stays the same on every later call, and all callers share the
 * same dictionary object.
 */
using System.Collections.Generic;

namespace ZalteRia
{
    public class DataSetting : IDataSetting
    {
		private IDataSetting _currentDataSetting;

		private Dictionary<string, string> _headerDic;

		public DataSetting()
        {
			// An app type matching neither case leaves _currentDataSetting null, and the
			// forwarding calls then throw NullReferenceException.
			switch (Info.appType)
			{
				case APPType.Mobile:
					_currentDataSetting = new DataSettingForMobile();
					break;
				case APPType.Launcher:
					_currentDataSetting = new DataSettingForLauncher();
					break;
			}
		}

        public IDataSetting CurrentDataSetting()
        {
            return _currentDataSetting;
        }

        public override Dictionary<string, string> GetHttpHeader()
        {
			// After the first call the cached dictionary is returned, so later changes to the
			// platform settings do not reach the headers.
			if (this._headerDic!=null)
            {
                return this._headerDic;
            }
			this._headerDic = this._currentDataSetting.GetHttpHeader();
			return this._headerDic;
		}
        public override string GetAPIServerUrl()
        {
            return this._currentDataSetting.GetAPIServerUrl();
        }

        public override string GetServerUrl()
        {
            return this._currentDataSetting.GetServerUrl();
        }
        public override void SetServerUrlIsHttps(bool isHttps)
        {
            _currentDataSetting.SetServerUrlIsHttps(isHttps);
        }
        public override void SetServerUrl(string url)
        {
            _currentDataSetting.SetServerUrl(url);
        }
		public override string GetSearchServerUrl()
        {
            return this._currentDataSetting.GetSearchServerUrl();
        }
        public override string GetAppMarketServerUrl()
        {
			return this._currentDataSetting.GetAppMarketServerUrl();
        }
		public override string GetPendanServerUrl()
		{
			return this._currentDataSetting.GetPendanServerUrl();
		}
		public override string GetH5ServerUrl()
		{
			return this._currentDataSetting.GetH5ServerUrl();
		}
    }
}
