/*
 * Builds the query string that asks for app details by package id, repeating packageIds once per
 * id.
 */
using System.Collections.Generic; 

namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /*
     * 根据包id查询详细信息
     */
    public class AppStoreGetAppDetailByPackageIdRequest
    {
        public List<int> packageIds;
        public override string ToString()
        {
            string tempUrl = "";
            if (packageIds != null)
            {
                foreach (int packageId in packageIds)
                {
                    tempUrl += (tempUrl.Length == 0 ? "?" : "") + "packageIds=" + packageId + "&";
                }
            }
            if (tempUrl.Length == 0)
            {
                return tempUrl;
            }
            // Drops the trailing '&': ids 3 and 7 give "?packageIds=3&packageIds=7", and a null or
            // empty list gives an empty string.
            return tempUrl.Remove(tempUrl.Length - 1, 1);
        }
    }
}
