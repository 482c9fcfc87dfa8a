/*
 * Estimates the current server time between server updates. Each setter stores the server value
 * together with the client's Time.unscaledTime, and each getter adds the client time that has
 * passed since. Wall time advances in whole seconds, and run time advances in milliseconds.
 */
using System;
using UnityEngine;

namespace Zero.ZeroEngine.Game
{
    public class ServerTime
    {
        uint _lastedServerTime = 0;			//上一次服务器推送的时间，注意是32位得到的时间
        uint _lastedServerRunTime = 0;
        float _lastedClientTime = 0;
        float _lastedClientRunTime = 0;
        uint _lastedNetDelayMTime = 0;		//当前服务器延时，以毫秒为单位

        public uint curServerTime
        {
            get
            {
                float curTime = Time.unscaledTime;
                // Convert.ToUInt32 rounds to the nearest integer. Example: set 1000 at client time
                // 10.0, then a read at 12.6 gives 1000 + 3 = 1003.
                uint timedelta = Convert.ToUInt32((curTime - _lastedClientTime));
                return _lastedServerTime + timedelta;
            }
            set
            {
                _lastedServerTime = value;
                _lastedClientTime = Time.unscaledTime;
            }
        }

        public uint lastedServerTime
        {
            get { return _lastedServerTime; }
        }

        //服务器开机以来到现在的毫秒数，使用这个值可以大约的分析出服务器开机时间
        public uint curServerRunTime
        {
            get
            {
                float curTime = Time.unscaledTime;
                // Example: set 5000 at client time 2.0, then a read at 2.25 gives 5000 + 250 =
                // 5250 ms.
                uint timedelta = Convert.ToUInt32((curTime - _lastedClientRunTime) * 1000);
                return _lastedServerRunTime + timedelta;
            }
            set
            {
                _lastedServerRunTime = value;
                _lastedClientRunTime = Time.unscaledTime;
            }
        }

        public uint lastedServerRunTime
        {
            get { return _lastedServerRunTime; }
        }

        //得到秒级的NetDelay时间
        public uint curNetDelayTime
        {
            get
            {
                // Integer division drops the remainder, so 1999 ms gives 1.
                return _lastedNetDelayMTime / 1000;
            }
        }

        //得到当前NetDelay毫秒级的精确数据
        public uint curNetDelayMTime
        {
            get
            {
                return _lastedNetDelayMTime;
            }
            set
            {
                _lastedNetDelayMTime = value;
            }
        }
    }
}
