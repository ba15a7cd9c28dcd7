/*
 * Polls Unity's reachability once per second of accumulated frame time, maps it to a NetState and
 * keeps it in _curNetState. When the mapped state differs from the stored one, the new state is
 * stored and a WiFiChangedMessage carrying its integer value is posted through NotificationCenter,
 * so listeners hear only changes and not every poll. IsNetConnect and IsWifiConnect read the
 * stored state, so they can lag the real network by up to about a second.
 */
using UnityEngine;
using IxvoRa.Class;
using WelvoZa;

namespace WelvoZa.NetWork
{
    public class NetWorkManager : SingletonSuperMono<NetWorkManager>
    {
        /// <summary>
        /// Seconds accumulated since the last poll; reset to zero at each poll, so the fraction
        /// past one second is dropped.
        /// </summary>
        float time = 0f ;
        public NetState CurrentNetState
        {
            get
            {
                return _curNetState;
            }
        }


        private void Update()
        {
            
            time += Time.deltaTime;
            if(time >= 1)
            {
                time = 0 ;
                // Carrier data maps to NetState.localNet and LAN to NetState.wifi; a reachability
                // value outside these three cases leaves the stored state unchanged.
                switch (Application.internetReachability)
                {
                    case NetworkReachability.NotReachable:
                        CheckNetStateChange(NetState.notconnect);
                        break;
                    case NetworkReachability.ReachableViaLocalAreaNetwork:
                        CheckNetStateChange(NetState.wifi);
                        break;
                    case NetworkReachability.ReachableViaCarrierDataNetwork:
                        CheckNetStateChange(NetState.localNet);
                        break;
                }
            }
          
        }

        /// <summary>
        /// Holds the enum's default value until the first change is detected.
        /// </summary>
        private NetState _curNetState;
        private NetState _lastNextstate;

        public bool IsNetConnect
        {
            get
            {
                return _curNetState != NetState.notconnect;
            }
        }

        public bool IsWifiConnect
        {
            get
            {
                return _curNetState == NetState.wifi;
            }
        }

        void CheckNetStateChange(NetState netstate)
        {
            // Returning early on an unchanged state keeps the notification from being posted on
            // every poll.
            if (_curNetState == netstate) return;
            // Any value other than wifi or localNet is stored as notconnect.
            if (netstate == NetState.wifi)
            {
                _curNetState = NetState.wifi ;
            }else if (netstate == NetState.localNet)
            {
                _curNetState = NetState.localNet;
            }
            else
            {
                _curNetState = NetState.notconnect;
            }
           
            NotificationCenter.Instance.PostNotification(new WiFiChangedMessage((int)_curNetState), PostMessageType.front);
        }


    }
}
