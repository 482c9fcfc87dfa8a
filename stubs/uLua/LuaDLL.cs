// Replacement for uLua's LuaInterface.LuaDLL (uLua is absent): the Lua 5.1 C API of Debian's liblua5.1,
// reached by DllImport. luaL_error does not longjmp here: it throws, and the trampoline that calls C#
// functions from Lua turns the exception into a Lua error raised on the Lua side.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8,
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    public class LuaScriptException : Exception
    {
        public LuaScriptException(string message) : base(message) { }
    }

    public static class LuaDLL
    {
        const string LIB = "lua5.1";
        public const int LUA_REGISTRYINDEX = -10000;
        public const int LUA_GLOBALSINDEX = -10002;
        public const int LUA_MULTRET = -1;

        public static int lua_upvalueindex(int i) { return LUA_GLOBALSINDEX - i; }

        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr luaL_newstate();
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_close(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_insert(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern LuaTypes lua_type(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern double lua_tonumber(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")] static extern int lua_toboolean_(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern void lua_pushboolean(IntPtr L, int b);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern void lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_gettable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawget(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawgeti(IntPtr L, int idx, int n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawseti(IntPtr L, int idx, int n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_unref(IntPtr L, int t, int r);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern int luaL_loadbuffer(IntPtr L, byte[] buff, UIntPtr sz, string name);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_next(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawequal(IntPtr L, int a, int b);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern UIntPtr lua_objlen(IntPtr L, int idx);

        public static bool lua_toboolean(IntPtr L, int idx) { return lua_toboolean_(L, idx) != 0; }
        public static void lua_pushboolean(IntPtr L, bool b) { lua_pushboolean(L, b ? 1 : 0); }
        public static int lua_objlen_int(IntPtr L, int idx) { return (int)lua_objlen(L, idx).ToUInt32(); }
        public static void lua_pop(IntPtr L, int n) { lua_settop(L, -n - 1); }
        public static void lua_newtable(IntPtr L) { lua_createtable(L, 0, 0); }
        public static bool lua_isnil(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TNIL; }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            UIntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            if (p == IntPtr.Zero) return null;
            var bytes = new byte[(int)len.ToUInt32()];
            Marshal.Copy(p, bytes, 0, bytes.Length);
            return bytes;
        }
        public static string lua_tostring(IntPtr L, int idx)
        {
            var b = lua_tobytes(L, idx);
            return b == null ? null : Encoding.UTF8.GetString(b);
        }
        public static void lua_pushbytes(IntPtr L, byte[] s) { lua_pushlstring(L, s, (UIntPtr)s.Length); }
        /// <summary>
        /// A null string throws ArgumentNullException from Encoding.UTF8.GetBytes here, whereas
        /// lua_pushstring in the Lua 5.1 C API pushes nil for a NULL pointer.
        /// </summary>
        public static void lua_pushstring(IntPtr L, string s) { lua_pushbytes(L, Encoding.UTF8.GetBytes(s)); }
        public static int luaL_loadbuffer(IntPtr L, byte[] buff, string name) { return luaL_loadbuffer(L, buff, (UIntPtr)buff.Length, name); }

        public static void lua_getfield(IntPtr L, int idx, string k)
        {
            if (idx < 0 && idx > LUA_REGISTRYINDEX) idx--;
            lua_pushstring(L, k);
            lua_gettable(L, idx);
        }
        public static void lua_setfield(IntPtr L, int idx, string k)
        {
            if (idx < 0 && idx > LUA_REGISTRYINDEX) idx--;
            lua_pushstring(L, k);
            lua_insert(L, -2);
            lua_settable(L, idx);
        }

        /// Raises a Lua error from a C# function called by Lua: thrown here, raised in Lua by the trampoline.
        public static void luaL_error(IntPtr L, string message) { throw new LuaScriptException(message); }
    }
}
