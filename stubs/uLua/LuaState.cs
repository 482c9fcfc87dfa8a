// Replacement for uLua's LuaInterface.LuaState, LuaFunction and LuaTable (uLua is absent): a Lua 5.1 state
// with references to Lua functions and tables that C# keeps and calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
    public abstract class LuaBase : IDisposable
    {
        protected readonly IntPtr L;
        internal readonly int reference;

        protected LuaBase(IntPtr L, int stackIndex)
        {
            LuaDLL.lua_pushvalue(L, stackIndex);
            reference = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            this.L = LuaScriptMgr.MainOr(L);
        }

        internal void PushSelf() { LuaDLL.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, reference); }

        public void Dispose() { if (LuaScriptMgr.IsAlive(L)) LuaDLL.luaL_unref(L, LuaDLL.LUA_REGISTRYINDEX, reference); }

        public override bool Equals(object o)
        {
            var other = o as LuaBase;
            if (other == null || other.L != L) return false;
            PushSelf();
            other.PushSelf();
            bool same = LuaScriptMgr.RawEqual(L, -1, -2);
            LuaDLL.lua_pop(L, 2);
            return same;
        }
        public override int GetHashCode() { return reference; }
    }

    public class LuaFunction : LuaBase
    {
        public LuaFunction(IntPtr L, int stackIndex) : base(L, stackIndex) { }

        /// Calls the function with the arguments; its results come back as C# values, numbers as double.
        public object[] Call(params object[] args)
        {
            int top = BeginPCall();
            foreach (var a in args) LuaScriptMgr.PushVarObject(L, a);
            string error = LuaScriptMgr.PCallRaw(L, top, args.Length);
            if (error != null) { LuaDLL.lua_settop(L, top); throw new LuaScriptException(error); }
            var results = PopValues(top);
            EndPCall(top);
            return results;
        }

        /// Pushes the error handler and the function; arguments follow, then PCall(oldTop, nArgs).
        public int BeginPCall()
        {
            int top = LuaDLL.lua_gettop(L);
            LuaScriptMgr.PushTraceback(L);
            PushSelf();
            return top;
        }

        public bool PCall(int oldTop, int nArgs)
        {
            string error = LuaScriptMgr.PCallRaw(L, oldTop, nArgs);
            if (error == null) return true;
            UnityEngine.Debug.LogError(error);
            LuaDLL.lua_settop(L, oldTop);
            return false;
        }

        public object[] PopValues(int oldTop)
        {
            int top = LuaDLL.lua_gettop(L);
            var results = new object[Math.Max(0, top - oldTop - 1)];
            for (int i = 0; i < results.Length; i++) results[i] = LuaScriptMgr.GetVarObject(L, oldTop + 2 + i);
            LuaDLL.lua_settop(L, oldTop + 1);
            return results;
        }

        public void EndPCall(int oldTop) { LuaDLL.lua_settop(L, oldTop); }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(IntPtr L, int stackIndex) : base(L, stackIndex) { }

        /// <summary>
        /// Takes the field as one raw key, so "a.b" is not split into a path and __index
        /// metamethods are skipped; uLua's LuaTable string indexer walks a dotted path with
        /// lua_gettable.
        /// </summary>
        public object this[string field]
        {
            get
            {
                PushSelf();
                LuaDLL.lua_pushstring(L, field);
                LuaDLL.lua_rawget(L, -2);
                var v = LuaScriptMgr.GetVarObject(L, -1);
                LuaDLL.lua_pop(L, 2);
                return v;
            }
        }

        public object this[int index]
        {
            get
            {
                PushSelf();
                LuaDLL.lua_rawgeti(L, -1, index);
                var v = LuaScriptMgr.GetVarObject(L, -1);
                LuaDLL.lua_pop(L, 2);
                return v;
            }
        }

        public int Count { get { PushSelf(); int n = LuaDLL.lua_objlen_int(L, -1); LuaDLL.lua_pop(L, 1); return n; } }

        Dictionary<object, object> Pairs()
        {
            var pairs = new Dictionary<object, object>();
            PushSelf();
            int t = LuaDLL.lua_gettop(L);
            LuaDLL.lua_pushnil(L);
            while (LuaDLL.lua_next(L, t) != 0)
            {
                pairs[LuaScriptMgr.GetVarObject(L, -2)] = LuaScriptMgr.GetVarObject(L, -1);
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_pop(L, 1);
            return pairs;
        }

        public ICollection Values { get { return Pairs().Values; } }

        /// The array part (1..n) as T: numbers converted, tables turned into vectors or nested arrays.
        public T[] ToArray<T>()
        {
            int n = Count;
            var result = new T[n];
            for (int i = 0; i < n; i++) result[i] = (T)LuaScriptMgr.ConvertTo(this[i + 1], typeof(T));
            return result;
        }
    }

    public class LuaState : IDisposable
    {
        public IntPtr L { get; private set; }

        /// <summary>
        /// Only opens the standard libraries, unlike uLua's LuaState, whose constructor also sets
        /// up its object translator and the luanet functions that give Lua access to .NET types.
        /// </summary>
        public LuaState()
        {
            L = LuaDLL.luaL_newstate();
            LuaDLL.luaL_openlibs(L);
        }

        public object[] DoString(string chunk) { return DoBuffer(System.Text.Encoding.UTF8.GetBytes(chunk), "chunk"); }

        public object[] DoBuffer(byte[] chunk, string name)
        {
            int top = LuaDLL.lua_gettop(L);
            LuaScriptMgr.PushTraceback(L);
            if (LuaDLL.luaL_loadbuffer(L, chunk, name) != 0)
            {
                string error = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_settop(L, top);
                throw new LuaScriptException(error);
            }
            string callError = LuaScriptMgr.PCallRaw(L, top, 0);
            if (callError != null) { LuaDLL.lua_settop(L, top); throw new LuaScriptException(callError); }
            var results = new object[LuaDLL.lua_gettop(L) - top - 1];
            for (int i = 0; i < results.Length; i++) results[i] = LuaScriptMgr.GetVarObject(L, top + 2 + i);
            LuaDLL.lua_settop(L, top);
            return results;
        }

        /// Pushes the value at a dotted path of globals ("Module.Func"), nil when a part is missing.
        internal void PushPath(string fullPath)
        {
            var parts = fullPath.Split('.');
            LuaDLL.lua_pushvalue(L, LuaDLL.LUA_GLOBALSINDEX);
            foreach (var part in parts)
            {
                if (LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TTABLE) { LuaDLL.lua_pop(L, 1); LuaDLL.lua_pushnil(L); return; }
                LuaDLL.lua_pushstring(L, part);
                LuaDLL.lua_rawget(L, -2);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_pop(L, 1);
            }
        }

        /// <summary>
        /// Each step of the path reads with a raw get and the setter writes with a raw set, so
        /// metamethods on the tables along the path are not consulted, unlike uLua's LuaState
        /// indexer, which uses lua_gettable and lua_settable.
        /// </summary>
        public object this[string fullPath]
        {
            get
            {
                PushPath(fullPath);
                var v = LuaScriptMgr.GetVarObject(L, -1);
                LuaDLL.lua_pop(L, 1);
                return v;
            }
            set
            {
                int dot = fullPath.LastIndexOf('.');
                if (dot < 0) LuaDLL.lua_pushvalue(L, LuaDLL.LUA_GLOBALSINDEX); else PushPath(fullPath.Substring(0, dot));
                if (LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TTABLE) { LuaDLL.lua_pop(L, 1); throw new LuaScriptException("no table for " + fullPath); }
                LuaDLL.lua_pushstring(L, fullPath.Substring(dot + 1));
                LuaScriptMgr.PushVarObject(L, value);
                LuaDLL.lua_rawset(L, -3);
                LuaDLL.lua_pop(L, 1);
            }
        }

        public LuaFunction GetFunction(string fullPath) { return this[fullPath] as LuaFunction; }

        public void Dispose()
        {
            if (L == IntPtr.Zero) return;
            LuaDLL.lua_close(L);
            L = IntPtr.Zero;
        }
    }
}
