using System.Net;
using Plugins.XG.Utils;
using UnityEngine;

namespace MELRAVO.Game.Utils
{
    /// <summary>
    /// Small helpers: a seeded generator that gives every client the same numbers for the same
    /// seed (so one food id gives one position everywhere), centres of objects, host lookups and
    /// version comparison.
    /// </summary>
    public class Toolkit
    {
        /// <summary>
        /// What CompareStrVersions gives when a version is not of numbers separated by dots.
        /// </summary>
        public static int InvalidVersionComparation = -2;

        private static uint _seed = 1;

        public static void SetRandSeed(int seed)
        {
            _seed = (uint)seed;
        }

        /// <summary>
        /// Next number of the seeded sequence, 0..0x7fff (a linear congruential generator, the same
        /// on every platform).
        /// </summary>
        public static int Rand()
        {
            _seed = _seed * 1103515245 + 12345;
            return (int)((_seed >> 16) & 0x7fff);
        }

        /// <summary>
        /// A number in [low, high), or low when the range is empty.
        /// </summary>
        public static int RandRange(int low, int high)
        {
            if (high <= low)
            {
                return low;
            }
            long r = ((long)Rand() << 15) | (long)Rand();
            return low + (int)(r % (high - low));
        }

        public static Vector3 FindCenterPos(Renderer[] renderers)
        {
            if (renderers == null || renderers.Length == 0)
            {
                return Vector3.zero;
            }
            Bounds bounds = renderers[0].bounds;
            for (int i = 1; i < renderers.Length; ++i)
            {
                bounds.Encapsulate(renderers[i].bounds);
            }
            return bounds.center;
        }

        public static Vector3 FindCenterPos(GameObject[] gos)
        {
            if (gos == null || gos.Length == 0)
            {
                return Vector3.zero;
            }
            Bounds bounds = new Bounds(gos[0].transform.position, Vector3.zero);
            for (int i = 1; i < gos.Length; ++i)
            {
                bounds.Encapsulate(gos[i].transform.position);
            }
            return bounds.center;
        }

        public static IPAddress GetAddr(string url)
        {
            return NetUtils.GetIPAddr(url);
        }

        public static string GetAddrStr(string url)
        {
            return NetUtils.GetIPAddrStr(url);
        }

        /// <summary>
        /// Compares versions like "1.2.10" part by part as numbers: -1, 0 or 1, or
        /// InvalidVersionComparation when either is not a version.
        /// </summary>
        public static int CompareStrVersions(string oneVersion, string anotherVersion)
        {
            if (string.IsNullOrEmpty(oneVersion) || string.IsNullOrEmpty(anotherVersion))
            {
                return InvalidVersionComparation;
            }
            string[] a = oneVersion.Split('.');
            string[] b = anotherVersion.Split('.');
            for (int i = 0; i < Mathf.Max(a.Length, b.Length); ++i)
            {
                int x = 0;
                int y = 0;
                if ((i < a.Length && !int.TryParse(a[i], out x)) || (i < b.Length && !int.TryParse(b[i], out y)))
                {
                    return InvalidVersionComparation;
                }
                if (x != y)
                {
                    return x < y ? -1 : 1;
                }
            }
            return 0;
        }
    }
}
