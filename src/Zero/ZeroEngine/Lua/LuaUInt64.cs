/*
 * Holds an unsigned 64-bit value as two 32-bit halves, built from a ulong, a decimal string or the
 * halves, while Convert2UInt64 joins them back.
 */
using System;
using UnityEngine;
using Zero.ZeroEngine.Base;

namespace Zero.ZeroEngine.Lua
{
    public class LuaUInt64
    {
        public uint highValue { get; set; }

        public uint lowValue { get; set; }

        // lua掉此方法，传进位默认值
        public LuaUInt64(ulong value)
        {
            highValue = (uint)(value >> 32);
            // Subtracting the shifted-back high part keeps only the low 32 bits; 0x100000005 gives
            // high 1 and low 5.
            lowValue = (uint)(value - ((value >> 32) << 32));
        }

        // 由string传过来，string必定是十进制的
        public LuaUInt64(string value)
        {
            // Convert.ToUInt64 throws for negative, non-numeric or too large text.
            ulong tmp = Convert.ToUInt64(value);
            highValue = (uint)(tmp >> 32);
            lowValue = (uint)(tmp - ((tmp >> 32) << 32));
        }

        public LuaUInt64(uint highV, uint lowV)
        {
            highValue = highV;
            lowValue = lowV;
        }

        public static ulong Convert2UInt64(LuaUInt64 value)
        {
            ulong hiValue = ((ulong)value.highValue) << 32;
            ulong lowValue = (ulong)value.lowValue;
            return hiValue + lowValue;
        }
    }
}
