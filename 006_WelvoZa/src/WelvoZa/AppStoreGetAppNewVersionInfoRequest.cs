using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Request for newer versions of the given apps on one device model.
    /// </summary>
    public class AppStoreGetAppNewVersionInfoRequest
    {
        /// <summary>
        /// 应用ID
        /// </summary>
        public List<string> appIds;
        /// <summary>
        /// 上架机型
        /// </summary>
        public string deviceName;

        /// <summary>
        /// The query pairs appIds=ID for each app, then deviceName, without a leading '?'; throws
        /// NullReferenceException when appIds is null.
        /// </summary>
        public override string ToString()
        {
            if (appIds.Count == 0)
                return string.Empty;

            string temp = "";
            foreach(var id in appIds)
            {
                temp += "appIds=" + id + "&";
            }

            return temp + "deviceName=" + deviceName;
        }
    }
}
