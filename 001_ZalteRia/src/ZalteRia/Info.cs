/*
 * Static entry point for configuration, holding the app type, system environment and logging
 * switch, plus Logger, which forwards to LorroLin.MGPLogger unless logging is off. InitSDK records
 * the app type and environment before reaching ClassFactory.Instance, and setLoginInfo hands a
 * login JSON string to the shared HttpHeader.
 */
using IxvoRa;
using IxvoRa.Class;
using UnityEngine;

namespace ZalteRia
{
    public class Info
    {

       	internal static bool isOpenLog = true;

		internal static APPType appType =  APPType.Mobile;

		public static SystemEnvironment systemEnvironment = SystemEnvironment.Prod;

		public static string version {
			get { return "1.0.4.0"; }
		}

		public static void enableLog(bool isOpen)
		{
			isOpenLog = isOpen;
		}
		
        public static void InitSDK(APPType _appType,SystemEnvironment _systemEnvironment=SystemEnvironment.Prod)
        {

			// DataSetting reads appType only in its constructor, so it must be set before
			// ClassFactory first builds it; the URL getters read systemEnvironment on every call,
			// so later changes still reach them.
			appType = _appType;
			systemEnvironment = _systemEnvironment;
			ClassFactory.Instance.Info();
		}


		public static void setLoginInfo(string loginInfoJson)
		{
			ClassFactory.Instance.httpHeader.loginInfoJson = loginInfoJson;
		}
    }

	/// <summary>
	/// Each overload checks Info.isOpenLog first and returns without forwarding when logging is
	/// disabled.
	/// </summary>
	public static class Logger
	{
		public static void LogInfo(object message)
		{
			if (!Info.isOpenLog)
				return;
			LorroLin.MGPLogger.LogInfo(message);

		}
		public static void LogInfo(string format, params object[] args)
		{
			if (!Info.isOpenLog)
				return;
			LorroLin.MGPLogger.LogInfo(format, args);

		}
		
		public static void LogWarning(object message)
		{
			if (!Info.isOpenLog)
				return;
			LorroLin.MGPLogger.LogWarning(message);
		}
		public static void LogWarning(string format, params object[] args)
		{
			if (!Info.isOpenLog)
				return;
			LorroLin.MGPLogger.LogWarning(format, args);
		}

		public static void LogError(object message)
		{
			if (!Info.isOpenLog)
				return;

			LorroLin.MGPLogger.LogError(message);
		}

		public static void LogError(string format, params object[] args)
		{
			if (!Info.isOpenLog)
				return;
			LorroLin.MGPLogger.LogError(format, args);
		}
	}
}
