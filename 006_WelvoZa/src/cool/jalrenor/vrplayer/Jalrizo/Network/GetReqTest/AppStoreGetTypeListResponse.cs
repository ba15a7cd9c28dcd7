/*
 * Serializable app store category: a type name and the names of its subtypes.
 */
using System;
using System.Collections.Generic;
namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /// <summary>
    /// 一级导航直接接口，
    /// 
    /// </summary>
    [Serializable]
    public class AppStoreGetTypeListResponse
    {
        public string type;
        public List<string> subTypes;
    }
}
