/*
 * Supplies an identifier for statistics through a lazily created shared instance. GetUUIdString
 * reads the identifier from the cache under StatisticsUUIDKey. When nothing usable is found, it
 * makes a new one as the MD5 of the current millisecond time string and stores it, so later calls
 * read that value back from the cache.
 */
using IXTALORLogger = LorroLin.MGPLogger;
using System;
using UnityEngine;
using IxvoRa.Security;
using IxvoRa.Method;
using CyriNia;
using LorroLin;


namespace SolvaLin
{
    public class StatisticsCache
    {
        private static string StatisticsUUIDKey = "StatisticsUUID";
        private Cache staitsticsCacheUnit;
        private static StatisticsCache instanceStaitsticsCache;

        public StatisticsCache()
        {
            staitsticsCacheUnit = new Cache("StatisticsCache", true);
        }

        /// <summary>
        /// Creates the instance on the first call; later calls return the same object.
        /// </summary>
        public static StatisticsCache Instance()
        {
            if (instanceStaitsticsCache == null)
            {
                instanceStaitsticsCache = new StatisticsCache();
            }
            return instanceStaitsticsCache;
        }

        public String GetUUIdString()
        {
            String uuid = null;

            if (staitsticsCacheUnit != null)
            {
                IXTALORLogger.LogInfo("------Statistics------ 缓存单元不为空");
                uuid = staitsticsCacheUnit.GetObject(StatisticsUUIDKey, IXTALORDataType.TYPE_STRING) as string;
            }
            else
            {
                IXTALORLogger.LogInfo("------Statistics------ 缓存单元为空");
            }
            // An empty cached string counts as missing, so it is replaced as well.
            if (string.IsNullOrEmpty(uuid))
            {
                IXTALORLogger.LogInfo("------Statistics------ 未能在缓存中获取uuid");
                uuid = SecurityUtils.MD5Encrypt(MethodUtils.GetFormatDateMilisecondString());
                staitsticsCacheUnit.SetObject(StatisticsUUIDKey, uuid, IXTALORDataType.TYPE_STRING);
            }

            return uuid;
        }
    }

}
