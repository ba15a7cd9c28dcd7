/*
 * Holds per-request settings: cache mode, extra headers, a timeout and an internal common-header
 * flag; DefaultConfig builds one with only that flag set, and Copy duplicates one.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ZalteRia
{
    public class RequestConfig
    {
        public CacheType cacheType = CacheType.None;
        public Dictionary<string, string> header = new Dictionary<string, string>();
        /// <summary>
        /// Internal; outside the assembly only DefaultConfig or Copy can set it.
        /// </summary>
        internal bool isNeedCommonHeader = false;
        public int timeout=30;
        public RequestConfig(){

        }
        public static RequestConfig DefaultConfig(bool isNeedCommonHeader = false)
        {
            RequestConfig config = new RequestConfig();
            config.isNeedCommonHeader = isNeedCommonHeader;
            return config;
        }
        public RequestConfig Copy()
        {
            RequestConfig config = new RequestConfig();
            config.cacheType = this.cacheType;
            config.timeout = this.timeout;
            config.isNeedCommonHeader = this.isNeedCommonHeader;
            // A null or empty source header leaves the new empty dictionary in place, so the copy
            // never shares the original's dictionary and its header is never null.
            if (this.header != null && this.header.Count > 0)
            {
                config.header = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> kv in this.header)
                {
                    config.header.Add(kv.Key, kv.Value);
                }
            }
            return config;


        
        }
    }
}
