/*
 * Builds a favorites-delete request in one of three shapes: by favorite IDs, by clearing
 * everything, or by MId and type. Platforms splits the current comma-separated platform setting
 * when the object is built, so "a,b" becomes ["a","b"]. The ID and parameterless constructors set
 * cleanAll to "1". The MId constructor leaves cleanAll null.
 */
using IxvoRa.Class;
using Newtonsoft.Json;
using System;

namespace WelvoZa
{
    class DeleteUserFavoritesRequest
    {
        public string Type;
        public string[] Platforms = Singleton<ZalteRia.ClassFactory>.Instance.dataSetting.CurrentDataSetting().UIC_PLATFORM.Split(',');
        public string[] FavoritesIds;
        public string cleanAll;
        public string MId;
        public long ContentId;
        public string ContName;

        /// <summary>
        /// 根据收藏id批量删除
        /// </summary>
        /// <param name="FavoritesIds"></param>
        public DeleteUserFavoritesRequest(string[] FavoritesIds)
        {
            this.FavoritesIds = FavoritesIds;
            cleanAll = "1";
        }

        /// <summary>
        /// 清空收藏夹
        /// </summary>
        public DeleteUserFavoritesRequest()
        {
            cleanAll = "1";
        }

        /// <summary>
        /// 根据节目ID和收藏类型删除
        /// </summary>
        /// <param name="_mid"></param>
        /// <param name="type"></param>
        public DeleteUserFavoritesRequest(string _mid, int type)
        {
            MId = _mid;
            // The integer type becomes its decimal text, so 3 is sent as "3".
            Type = type.ToString();
        }
    }
}
