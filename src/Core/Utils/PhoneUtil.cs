/*
 * Holds device and network facts as public static fields and wraps phone-level actions behind
 * static methods. Hardware values from SystemInfo and the screen size are read once, when the
 * class is first used. Battery, Wi-Fi and network fields are written by GetNetWorkType,
 * ReceiveNetWorkType and SetBatteryState, or directly by other code, and are then read through the
 * getters. Voice, volume, memory and restart calls are forwarded to the JavaMrg singleton. The
 * image helpers decode Base64 data into a RawImage and write a RawImage texture to a folder keyed
 * by file name.
 */
using Game.DeviceDep.Java;
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Net;
using Zero.ZeroEngine.Base;
using Zero.Game.Consts;
using System.IO;

namespace Core.Utils
{
    public class PhoneUtil
    {
        /// <summary>
        /// Written from outside this class; GetBattery only returns it widened to a float.
        /// </summary>
        public static int Battery = 0;
        public static int BatteryState = 0;
        public static string WifiName = "";
        public static int WifiStrength = 0;
        public static int WifiSpeed = 0;
        public static string device_id = SystemInfo.deviceUniqueIdentifier;
        public static string os = SystemInfo.operatingSystem;
        public static string os_version = "2.3.4";
        public static string device = SystemInfo.deviceModel;
        public static string device_type = SystemInfo.deviceType.ToString();
        /// <summary>
        /// Built once when the class initializes, as width*height, for example 1920*1080; later
        /// resolution changes do not update it.
        /// </summary>
        public static string screen = Screen.width + "*" + Screen.height;
        public static string mno = "中国移动";
        /// <summary>
        /// Cached network type that GetNetWorkType and ReceiveNetWorkType both overwrite, so it
        /// holds whichever of them ran last.
        /// </summary>
        public static string nm = "WIFI";
        public static string ip = "";
        public static string processInfo = "";
        public static int processorFrequency = SystemInfo.processorFrequency;
        public static int processorCount = SystemInfo.processorCount;
        public static string processorType = SystemInfo.processorType;
        public static int systemMemorySize = SystemInfo.systemMemorySize;
        public static int graphicsMemorySize = SystemInfo.graphicsMemorySize;
        public static bool isInBackground = false;

        public static void Vibrate()
        {
            Handheld.Vibrate();
        }

        public static void DonotSleep()
        {
            Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
        }

        public static void CopyTextToPhone(string text)
        {
        }

        public static void GetOSVersion()
        {
        }

        public static void GetAppVersion()
        {
        }

        public static void GetSpeechInitState()
        {
        }

        public static void ReceiveAppVersion(string str)
        {
        }

        public static void GetOperator()
        {
        }

        /// <summary>
        /// Maps the current reachability to NONE, WIFI or MOBILE, stores it in nm and returns it;
        /// any unlisted reachability value also gives NONE.
        /// </summary>
        public static string GetNetWorkType()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                nm = "NONE";
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                nm = "WIFI";
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                nm = "MOBILE";
            }
            else
            {
                nm = "NONE";
            }
            return nm;
        }

        public static float GetBattery()
        {
            return Battery;
        }

        public static bool IsBatteryCharge()
        {
            // A state value of 2 is the only one treated as charging.
            return BatteryState == 2;
        }

        public static void SetBatteryState(int state)
        {
            BatteryState = state;

            // The state is stored before the event fires, so listeners that call IsBatteryCharge
            // see the new value.
            EventDispatcher.TriggerEvent(GlobalEvents.BATTERY_STATE_CHANGE);
        }

        /// <summary>
        /// Buckets WifiStrength into levels 5 down to 0. A boundary value goes to the higher level
        /// because the earlier branch matches first: -50 gives 5, -60 gives 4, -70 gives 4 and -150
        /// gives 1. -200 means not connected and gives 0, and any positive value falls through to
        /// 0.
        /// </summary>
        public static int GetPhoneWifiValue()
        {
            //wifi强度-30~-50:强
            if (WifiStrength <= 0 && WifiStrength >= -50)
            {
                return 5;
            }
            //wifi强度-50~-70:好
            else if (WifiStrength <= -50 && WifiStrength >= -70)
            {
                return 4;
            }
            //wifi强度-70~-80:一般]
            else if (WifiStrength <= -70 && WifiStrength >= -80)
            {
                return 3;
            }
            //wifi强度-80~-100:弱]
            else if (WifiStrength <= -80 && WifiStrength >= -100)
            {
                return 2;
            }
            //wifi强度小-100:差]
            else if (WifiStrength < -100 && WifiStrength != -200)
            {
                return 1;
            }
            //没连接到wifi
            else if (WifiStrength == -200)
            {
                return 0;
            }

            return 0;
        }

        public static int GetSingelValue()
        {
            return 2;
        }

        public static void ReceiveNetWorkType(string str)
        {
            nm = str;
        }

        public static void GetIPAddress()
        {
            // Unity's network player address is tried first, and DNS is queried only when that
            // address is null or empty.
            ip = Network.player.ipAddress;
            if (ip == null || ip == "")
            {
                try
                {
                    string hostName = Dns.GetHostName();
                    if (hostName != null)
                    {
                        IPAddress[] myaddress = Dns.GetHostAddresses(hostName);
                        if (myaddress.Length > 0)
                        {
                            // Takes the first address resolved for the host; an empty result
                            // leaves ip as it was.
                            ip = myaddress[0].ToString();
                        }
                    }
                    else
                    {
                        ip = "";
                    }
                }
                catch(Exception e)
                {
                    // Any failure during resolution leaves ip empty and is logged rather than
                    // thrown.
                    ip = "";
                    XLogger.Error("GetIPAddress error={0}", e.Message);
                }
            }
        }

        public static void StartPopMessage(int waitVigourTime, bool[] setMsgs)
        {
        }

        public static void GetProcessInfo()
        {
        }

        public static void bugAlert(string bugMsg)
        {
        }

        public static int restartGame(long delayTime)
        {
            return Game.DeviceDep.Java.JavaMrg.getInstance().restartGame(delayTime);
        }

        /**
         * 获取语音监听输出
         */
        public static void StartTalk(PhoneUtilDefine.MsgCallBack callback)
        {
            // Adapts the object[] callback to a string callback; the first argument is cast with
            // as, so a non-string value arrives as null.
            PhoneUtilDefine.CommonCallBack cb = delegate(object[] args)
            {
                callback(args[0] as string);
            };

            JavaMrg.getInstance().startTalk(cb);
        }
        /**
     * 停止语音监听输出
     */
        public static void StopTalk()
        {
            JavaMrg.getInstance().Call("StopPlay");
        }

        public static void EndTalk(string str)
        {
        }

        /**
         * 播放语音
         */
        public static void PlayTalk(string talkpath)
        {
            JavaMrg.getInstance().Call("play", new object[]{talkpath});
        }

        public static void SetVolume(float valume)
        {
            JavaMrg.getInstance().Call("SetVolume", new object[] { valume });
        }

        public static string GetUsedMem()
        {
            string sdkMem = "0";
            // The value from JavaMrg is divided by 1024 and returned as text; this line always
            // replaces the initial "0".
            sdkMem = (JavaMrg.getInstance().GetTotalPrivateDirtyMem() / 1024).ToString();
            return sdkMem;
        }

        public static void SetTexture(RawImage image, string qrdata)
        {
            // Input that is not valid Base64 throws here, before any texture is created.
            byte[] bp = Convert.FromBase64String(qrdata);

            // The 350x350 size is only a starting size, because LoadImage resizes the texture to
            // match the decoded image.
            Texture2D texture = new Texture2D(350, 350);
            texture.LoadImage(bp);
            image.texture = texture;
        }

        public static bool CheckFileExist(string path)
        {
            return File.Exists(path);
        }

        public static void savePng(string fileName, RawImage image)
        {
            // Files go to a code folder under persistentDataPath, or to a fixed drive folder when
            // GAME_INNERNET is set.
            string _filePath = Application.persistentDataPath + "/code/";
            if (GameDefine.GAME_INNERNET)
            {
                _filePath = "D://code/";      
            }

            // An existing file with this name is left alone, so saving again under the same name
            // never overwrites it, even with a different image.
            if (PhoneUtil.CheckFileExist(_filePath + fileName + ".png"))
            {
                return;
            }

            // Only a Texture2D is written; any other texture type returns without saving.
            Texture2D tx2d = image.mainTexture as Texture2D;
            if (tx2d == null)
                return;

            //创建文件夹
            if (!Directory.Exists(_filePath))
            {
                Directory.CreateDirectory(_filePath);
            }
            //存储  
            byte[] bytes = tx2d.EncodeToJPG();
            try
            {
                // An IOException during the write is logged as a warning and not rethrown.
                File.WriteAllBytes(_filePath + fileName + ".png", bytes);
            }
            catch (IOException e)
            {
                XLogger.Warning("savePng:" + e);
            }

        }
    }
}
