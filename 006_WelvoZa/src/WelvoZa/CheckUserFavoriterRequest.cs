/*
 * Builds a batch favorite-check request. Both public constructors wrap the one given ID in a new
 * single-element MIds list. The two-argument form then replaces the default Type "1", and Platform
 * comes from the current data setting.
 */
using ZalteRia;
using IxvoRa.Class;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// 批量检查是否被收藏
    /// </summary>
    class CheckUserFavoriterRequest
    {
        public string Platform = Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().UIC_PLATFORM;
        public List<string> MIds;
        public string Type = "1";
        private CheckUserFavoriterRequest()
        {
        }

        public CheckUserFavoriterRequest(string mIds)
        {
            MIds = new List<string>();
            MIds.Add(mIds);
        }

        public CheckUserFavoriterRequest(string mIds, string type) : this(mIds)
        {
            Type = type;
        }
    }
}
