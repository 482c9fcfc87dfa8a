// Plain stand-in for the absent Android activity (com.unity3d.player.UnityPlayer.currentActivity): the engine
// stand-in's AndroidJavaObject hands the activity's calls here. It has only the methods JavaMrg, DevProperty
// and PhoneUtil call; it answers device questions from this machine and its callbacks through UnitySendMessage
// (GameObject.Find(object).SendMessage(method, text)); the rest is logged. The native SDK's methods, which the
// same activity carries, are in NativeSdk.cs.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine.AndroidSdk
{
    internal static partial class UnityPlayerActivity
    {
        // The object the game's Java helpers (JavaMrg) answer to.
        const string JavaCallbackObject = "Main Camera";

        /// <summary>A call on the activity: its answer (null for none), converted to what the caller asks.</summary>
        internal static T Call<T>(string method, object[] args)
        {
            object answer = Call(method, args ?? new object[0]);
            if (answer == null) return default(T);
            if (answer is T) return (T)answer;
            return (T)Convert.ChangeType(answer, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static object Call(string method, object[] args)
        {
            object answer;
            if (Sdk(method, args, out answer) || Activity(method, args, out answer)) return answer;
            Logged(method, args);
            return null;
        }

        static bool Activity(string method, object[] args, out object answer)
        {
            answer = null;
            switch (method)
            {
                // JavaMrg
                case "firstGetBattery":
                    int level, state;
                    ReadBattery(out level, out state);
                    UnitySendMessage(JavaCallbackObject, "batteryChange", level.ToString());
                    UnitySendMessage(JavaCallbackObject, "batteryStateChange", state.ToString());
                    return true;
                case "getWifiInfo":
                    UnitySendMessage(JavaCallbackObject, "setWifiInfo", NetworkInfo());
                    return true;
                case "restartGame": answer = 0; Logged(method, args); return true;
                case "GetRotationSetting": answer = "No"; return true;
                case "GetTotalPrivateDirtyMem": answer = MemoryKb("Private_Dirty"); return true;
                case "GetTotalPssMem": answer = MemoryKb("Pss"); return true;
                case "GetTotalSharedDirtyMem": answer = MemoryKb("Shared_Dirty"); return true;
                case "getCameraPath": answer = Path.Combine(Application.persistentDataPath, "DCIM/Camera"); return true;
                case "CopyTextToPhone": clipboard = Text(args, 0); return true;
                case "XGGetToken": answer = ""; return true;
                // DevProperty: numbers as text, frequencies in kHz, free memory in MB
                case "GetCurCpuFreq": answer = CpuKhz("scaling_cur_freq"); return true;
                case "GetMinCpuFreq": answer = CpuKhz("cpuinfo_min_freq"); return true;
                case "GetMaxCpuFreq": answer = CpuKhz("cpuinfo_max_freq"); return true;
                case "GetCpuName": answer = SystemInfo.processorType; return true;
                case "GetFreeMem": answer = (Meminfo("MemAvailable") / 1024).ToString(); return true;
            }
            return false;
        }

        /// <summary>What Unity's UnitySendMessage does: calls the method on the named object's scripts.</summary>
        static void UnitySendMessage(string objectName, string method, string text)
        {
            var target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(method, text);
            else Debug.LogWarning("[AndroidSdk] UnitySendMessage " + method + ": no object " + objectName);
        }

        static void Logged(string method, object[] args)
        {
            Debug.Log("[AndroidSdk] " + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString()).ToArray()) + ") - stand-in, nothing done");
        }

        static string Text(object[] args, int i) { return args != null && args.Length > i && args[i] != null ? args[i].ToString() : ""; }

        static string Read(string path) { try { return File.Exists(path) ? File.ReadAllText(path).Trim() : null; } catch (Exception) { return null; } }

        /// <summary>Android's levels: percent, and BatteryManager's status (2 charging, 3 discharging, 4 not charging, 5 full, 1 unknown); a machine without a battery is full on mains.</summary>
        static void ReadBattery(out int level, out int state)
        {
            level = 100;
            state = 5;
            try
            {
                foreach (var dir in Directory.Exists("/sys/class/power_supply") ? Directory.GetDirectories("/sys/class/power_supply") : new string[0])
                {
                    if (Read(Path.Combine(dir, "type")) != "Battery" || !int.TryParse(Read(Path.Combine(dir, "capacity")), out level)) continue;
                    switch (Read(Path.Combine(dir, "status")))
                    {
                        case "Charging": state = 2; break;
                        case "Discharging": state = 3; break;
                        case "Not charging": state = 4; break;
                        case "Full": state = 5; break;
                        default: state = 1; break;
                    }
                    return;
                }
            }
            catch (Exception) { }
            level = 100;
        }

        /// <summary>"name:speed:strength" of the first working network interface: speed in Mbit/s, strength in dBm (a wired link counts as a strong -50).</summary>
        static string NetworkInfo()
        {
            string name = "none";
            long speed = 0;
            int strength = -200;
            try
            {
                var nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                if (nic != null)
                {
                    name = nic.Name.Replace(":", "_");
                    strength = -50;
                    try { speed = Math.Max(0, nic.Speed / 1000000); } catch (Exception) { }
                }
            }
            catch (Exception) { }
            return name + ":" + speed + ":" + strength;
        }

        /// <summary>This process's memory in kB from /proc/self/smaps_rollup (as Android's Debug.MemoryInfo totals).</summary>
        static int MemoryKb(string field)
        {
            var text = Read("/proc/self/smaps_rollup");
            if (text == null) return 0;
            long total = 0, kb;
            foreach (var line in text.Split('\n').Where(l => l.StartsWith(field + ":")))
                if (long.TryParse(line.Substring(field.Length + 1).Trim().Split(' ')[0], out kb)) total += kb;
            return (int)Math.Min(total, int.MaxValue);
        }

        static string CpuKhz(string file)
        {
            int khz;
            if (int.TryParse(Read("/sys/devices/system/cpu/cpu0/cpufreq/" + file), out khz)) return khz.ToString();
            return (SystemInfo.processorFrequency * 1000).ToString();
        }

        static long Meminfo(string field)
        {
            var line = (Read("/proc/meminfo") ?? "").Split('\n').FirstOrDefault(l => l.StartsWith(field + ":"));
            long kb;
            return line != null && long.TryParse(line.Substring(field.Length + 1).Trim().Split(' ')[0], out kb) ? kb : 0;
        }
    }
}
