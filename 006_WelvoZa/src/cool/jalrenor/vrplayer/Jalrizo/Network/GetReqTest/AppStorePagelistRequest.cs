/*
 * Builds the query string for one page of the app store list, filtered by name, type, subtype and
 * device.
 */
using System;

namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /*
     *应用市场分页列表分页时需要
     */
    /// <summary>
    /// 每页条数，当前页目前都为8，
    /// </summary>
    [Serializable]
    public class AppStorePagelistRequest
    {
        public string name;
        public string type;
        public string subType;
        public int pageSize = 8;
        public int pageNumber = 1;
        public string deviceName;

        public override string ToString()
        {
            // The defaults give pageSize=8&pageNumber=1; a null field leaves an empty value, such
            // as name=.
            return string.Format("?name={0}&type={1}&subType={2}&pageSize={3}&pageNumber={4}&deviceName={5}",
                name,
                type,
                subType,
                pageSize,
                pageNumber,
                deviceName);
        }

    }
}
