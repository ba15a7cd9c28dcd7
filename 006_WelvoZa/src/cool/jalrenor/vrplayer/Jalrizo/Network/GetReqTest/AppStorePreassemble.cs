/*
 * Serializable record linking an id and app name to a package name and device name.
 */
using System;

namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    [Serializable]
    public class AppStorePreassemble
    {
        public int id;
        public string appName;
        public string packageName;
        public string deviceName;
    }
}
