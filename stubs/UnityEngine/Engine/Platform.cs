// Stand-in for Unity's platform classes (engine not available): Screen (1280x720 unless SCREEN_WIDTH /
// SCREEN_HEIGHT say otherwise), SystemInfo read from this machine
// (/proc, /sys, /etc on Linux), Handheld (no device: nothing vibrates), Caching, and Network.player
// with this machine's address.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        static int Env(string name, int fallback) { int v; return int.TryParse(Environment.GetEnvironmentVariable(name), out v) && v > 0 ? v : fallback; }

        public static int width { get { return Env("SCREEN_WIDTH", 1280); } }
        public static int height { get { return Env("SCREEN_HEIGHT", 720); } }

        static ScreenOrientation? orient;
        public static ScreenOrientation orientation
        {
            get { return orient ?? (height > width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft); }
            set { orient = value; }
        }
        /// <summary>
        /// These four autorotate flags are only stored, and nothing here reads them; Unity uses
        /// them to limit which orientations AutoRotation may turn to.
        /// </summary>
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        /// <summary>
        /// Only stored in this stub, since no device can sleep here; Unity applies the value to a
        /// handheld's screen dimming.
        /// </summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public sealed class SystemInfo
    {
        static string Read(string path) { try { return File.Exists(path) ? File.ReadAllText(path).Trim() : null; } catch (IOException) { return null; } catch (UnauthorizedAccessException) { return null; } }
        static string Field(string file, string key)
        {
            var text = Read(file);
            if (text == null) return null;
            var line = text.Split('\n').FirstOrDefault(l => l.StartsWith(key));
            int colon = line == null ? -1 : line.IndexOfAny(new[] { ':', '=' });
            return colon < 0 ? null : line.Substring(colon + 1).Trim().Trim('"');
        }

        static readonly Lazy<string> uid = new Lazy<string>(() =>
        {
            var id = Read("/etc/machine-id") ?? Read("/var/lib/dbus/machine-id") ?? Environment.MachineName;
            using (var sha = SHA1.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(id)).Select(b => b.ToString("x2")));
        });
        public static string deviceUniqueIdentifier { get { return uid.Value; } }

        public static string operatingSystem
        {
            get
            {
                string bits = Environment.Is64BitOperatingSystem ? " 64bit" : "";
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    var kernel = (Read("/proc/sys/kernel/osrelease") ?? Environment.OSVersion.Version.ToString()).Split('-')[0];
                    var distro = Field("/etc/os-release", "PRETTY_NAME=");
                    return "Linux " + kernel + (distro != null ? " " + distro : "") + bits;
                }
                return Environment.OSVersion.VersionString + bits;
            }
        }

        public static string deviceModel
        {
            get
            {
                var product = Read("/sys/class/dmi/id/product_name");
                var vendor = Read("/sys/class/dmi/id/sys_vendor");
                if (!string.IsNullOrEmpty(product)) return string.IsNullOrEmpty(vendor) ? product : product + " (" + vendor + ")";
                return Environment.MachineName;
            }
        }

        public static DeviceType deviceType { get { return Application.isMobilePlatform ? DeviceType.Handheld : DeviceType.Desktop; } }

        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType
        {
            get
            {
                var arch = Field("/proc/cpuinfo", "CPU architecture");
                return Field("/proc/cpuinfo", "model name") ?? Field("/proc/cpuinfo", "Hardware") ?? (arch != null ? "ARMv" + arch : null)
                    ?? Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? "Unknown";
            }
        }
        public static int processorFrequency
        {
            get
            {
                int khz;
                if (int.TryParse(Read("/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq"), out khz)) return khz / 1000;
                double mhz;
                return double.TryParse(Field("/proc/cpuinfo", "cpu MHz"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mhz) ? (int)mhz : 0;
            }
        }
        // Physical memory in MB.
        public static int systemMemorySize
        {
            get
            {
                var total = Field("/proc/meminfo", "MemTotal");
                long kb;
                return total != null && long.TryParse(total.Split(' ')[0], out kb) ? (int)(kb / 1024) : 0;
            }
        }
        // Video memory in MB: there is no graphics device here.
        public static int graphicsMemorySize { get { return 0; } }
    }

    public sealed class Handheld
    {
        public static void Vibrate() { }
    }

    public sealed class Caching
    {
        /// <summary>
        /// Deletes nothing and always reports success in this stub; Unity's CleanCache removes the
        /// cached asset bundles and returns false when the cache is in use.
        /// </summary>
        public static bool CleanCache() { return true; }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get; internal set; }
    }

    public sealed class Network
    {
        // This machine: its first IPv4 address that is up and not loopback ("0.0.0.0" if none).
        public static NetworkPlayer player
        {
            get
            {
                string ip = "0.0.0.0";
                try
                {
                    var addr = NetworkInterface.GetAllNetworkInterfaces()
                        .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                        .Select(a => a.Address)
                        .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a));
                    if (addr != null) ip = addr.ToString();
                }
                catch (NetworkInformationException) { }
                return new NetworkPlayer { ipAddress = ip };
            }
        }
    }
}
