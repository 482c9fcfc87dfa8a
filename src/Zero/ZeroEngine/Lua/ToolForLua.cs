/*
 * Static helpers for Lua scripts that cast values, look up components by type name, raise
 * exceptions and format Unix timestamps as dates.
 */
using System;
using UnityEngine;
using LuaInterface;
using Zero.ZeroEngine.Base;

namespace Zero.ZeroEngine.Lua 
{
    /**
     * 供Lua调用的工具类
     */
    public class ToolForLua 
    {
        public static GameObject ToGameObject(object obj)
        {
            return (GameObject)obj;
        }

        public static int ToInt(object obj)
        {
            // An unboxing cast, so only a boxed int succeeds; ToUInt goes through Convert and also
            // accepts other numeric types such as double.
            return (int)obj;
        }

        public static uint ToUInt(object obj)
        {
            return Convert.ToUInt32(obj);
        }

        public static byte ToByte(object obj)
        {
            return (byte)obj;
        }

        public static Component[] GetComponentsInParent(string componentTypeName, GameObject go, bool includeInactive)
        {
            // Type.GetType finds a type by full name only in the calling assembly or mscorlib;
            // types elsewhere need an assembly-qualified name.
            return go.GetComponentsInParent(System.Type.GetType(componentTypeName), includeInactive);
        }

        public static Component[] GetComponentsInChildren(string componentTypeName, GameObject go, bool includeInactive)
        {
            return go.GetComponentsInChildren(System.Type.GetType(componentTypeName), includeInactive);
        }

        public static void ThrowException(string message)
        {
            throw new Exception(message);
        }

        public static string StampToDataTime(double timeStamp)
        {
            // 当地时区
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // The timestamp is in seconds and TimeSpan counts 100-nanosecond ticks, so each second
            // is 10,000,000 ticks.
            TimeSpan toNow = new TimeSpan((long)(timeStamp * 10000000));
            DateTime dtResult = startTime.Add(toNow);
            // Month and day are not zero-padded.
            return "" + dtResult.Date.Year + "-" + dtResult.Date.Month + "-" + dtResult.Date.Day;
        }
    }
}
