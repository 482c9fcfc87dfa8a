// Replacement for uLua's LuaScriptMgr, LuaMethod, LuaField and LuaStringBuffer (uLua is absent), on a real
// Lua 5.1 VM. C# objects go to Lua as userdata carrying their registered class (the nearest registered type
// of their class chain): methods, fields through getters and setters, then the base class. C# functions are
// called from Lua through one trampoline that catches every exception and has Lua raise it as a Lua error,
// so no Lua error ever unwinds across managed frames. Lua asks for a binding with import(key).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LuaInterface;
using UnityEngine;

public struct LuaMethod
{
    public string name;
    public LuaCSFunction func;
    public LuaMethod(string name, LuaCSFunction func) { this.name = name; this.func = func; }
}

public struct LuaField
{
    public string name;
    public LuaCSFunction getter;
    public LuaCSFunction setter;
    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter) { this.name = name; this.getter = getter; this.setter = setter; }
}

public class LuaStringBuffer
{
    public byte[] buffer;
    public LuaStringBuffer(byte[] buf) { buffer = buf; }
}

public class LuaScriptMgr
{
    const string Bootstrap = @"
local ERR = {}
local error, tostring, rawset = error, tostring, rawset
local function check(first, ...)
  if first == ERR then error((...), 0) end
  return first, ...
end
local function wrap(f)
  return function(...) return check(f(...)) end
end
local function class(name, methods, getters, setters, basefn, open)
  local base
  local function index(obj, key)
    local m = methods[key]
    if m ~= nil then return m end
    local g = getters[key]
    if g ~= nil then return g(obj, key) end
    if not base then base = basefn() end
    if base then return base.__index(obj, key) end
    return nil
  end
  local function newindex(obj, key, value)
    local s = setters[key]
    if s ~= nil then return s(obj, key, value) end
    if open then return rawset(obj, key, value) end
    if not base then base = basefn() end
    if base then return base.__newindex(obj, key, value) end
    error('field or property ' .. tostring(key) .. ' does not exist in ' .. name, 2)
  end
  return index, newindex
end
local cache = setmetatable({}, { __mode = 'v' })
local function traceback(msg) return debug.traceback(tostring(msg), 2) end
return ERR, wrap, class, cache, traceback";

    const int REG = LuaDLL.LUA_REGISTRYINDEX;
    static LuaScriptMgr instance;
    static IntPtr mainL;
    static readonly LuaCSFunction dispatcher = Dispatch;
    static readonly IntPtr dispatchPtr = Marshal.GetFunctionPointerForDelegate(dispatcher);
    static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
    static readonly Dictionary<int, object> objects = new Dictionary<int, object>();
    static readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(new SameObject());
    static readonly Dictionary<Type, int> metatables = new Dictionary<Type, int>();
    static int nextId = 1, errRef, wrapRef, classRef, cacheRef, tracebackRef, plainMetaRef;
    LuaFunction updateFunc, lateUpdateFunc, fixedUpdateFunc;

    public static bool isRunStart { get; private set; }
    public LuaState lua { get; private set; }

    public static LuaScriptMgr Instance { get { return instance ?? (instance = new LuaScriptMgr()); } }

    class SameObject : IEqualityComparer<object>
    {
        public new bool Equals(object a, object b) { return a.GetType().IsValueType ? a.Equals(b) : ReferenceEquals(a, b); }
        public int GetHashCode(object o) { return o.GetType().IsValueType ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o); }
    }

    public LuaScriptMgr()
    {
        instance = this;
        lua = new LuaState();
        var L = mainL = lua.L;
        LuaDLL.luaL_loadbuffer(L, System.Text.Encoding.UTF8.GetBytes(Bootstrap), "=uLua");
        LuaDLL.lua_pcall(L, 0, 5, 0);
        tracebackRef = LuaDLL.luaL_ref(L, REG);
        cacheRef = LuaDLL.luaL_ref(L, REG);
        classRef = LuaDLL.luaL_ref(L, REG);
        wrapRef = LuaDLL.luaL_ref(L, REG);
        errRef = LuaDLL.luaL_ref(L, REG);

        LuaDLL.lua_newtable(L);
        AddMetaDefaults(L);
        PushFunction(L, l => { LuaDLL.lua_pushnil(l); return 1; });
        LuaDLL.lua_setfield(L, -2, "__index");
        plainMetaRef = LuaDLL.luaL_ref(L, REG);

        PushFunction(L, Import);
        LuaDLL.lua_setfield(L, LuaDLL.LUA_GLOBALSINDEX, "import");
        LuaDLL.lua_getfield(L, LuaDLL.LUA_GLOBALSINDEX, "package");
        LuaDLL.lua_getfield(L, -1, "loaders");
        PushFunction(L, Loader);
        LuaDLL.lua_rawseti(L, -2, LuaDLL.lua_objlen_int(L, -2) + 1);
        LuaDLL.lua_settop(L, 0);
    }

    internal static bool IsAlive(IntPtr L) { return mainL != IntPtr.Zero; }
    internal static IntPtr MainOr(IntPtr L) { return mainL != IntPtr.Zero ? mainL : L; }
    internal static bool RawEqual(IntPtr L, int a, int b) { return LuaDLL.lua_rawequal(L, a, b) != 0; }
    internal static void PushTraceback(IntPtr L) { LuaDLL.lua_rawgeti(L, REG, tracebackRef); }

    /// Calls what BeginPCall set up (traceback at oldTop+1, function at oldTop+2); null or the error text.
    internal static string PCallRaw(IntPtr L, int oldTop, int nArgs)
    {
        if (LuaDLL.lua_pcall(L, nArgs, LuaDLL.LUA_MULTRET, oldTop + 1) == 0) return null;
        return LuaDLL.lua_tostring(L, -1) ?? "error object is not a string";
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Dispatch(IntPtr L)
    {
        int id = (int)LuaDLL.lua_tonumber(L, LuaDLL.lua_upvalueindex(1));
        try
        {
            return functions[id](L);
        }
        catch (Exception e)
        {
            LuaDLL.lua_settop(L, 0);
            LuaDLL.lua_rawgeti(L, REG, errRef);
            LuaDLL.lua_pushstring(L, e is LuaScriptException ? e.Message : e.GetType().Name + ": " + e.Message);
            return 2;
        }
    }

    static void PushFunction(IntPtr L, LuaCSFunction f)
    {
        functions.Add(f);
        LuaDLL.lua_rawgeti(L, REG, wrapRef);
        LuaDLL.lua_pushnumber(L, functions.Count - 1);
        LuaDLL.lua_pushcclosure(L, dispatchPtr, 1);
        LuaDLL.lua_pcall(L, 1, 1, 0);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Import(IntPtr L)
    {
        LuaBinder.Bind(L, GetLuaString(L, 1));
        return 0;
    }

    /// A package loader: reads a script by module name from the game's Lua files.
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Loader(IntPtr L)
    {
        string name = LuaDLL.lua_tostring(L, 1);
        byte[] chunk = ReadLuaFile(name);
        if (chunk == null)
        {
            LuaDLL.lua_pushstring(L, "\n\tno Lua file '" + name + "' in the game's Lua files");
            return 1;
        }
        if (LuaDLL.luaL_loadbuffer(L, chunk, "@" + name) != 0) throw new LuaScriptException(LuaDLL.lua_tostring(L, -1));
        return 1;
    }

    static byte[] ReadLuaFile(string name)
    {
        return Zero.ZeroEngine.Game.LuaFileManager.Instance.getLuaBytes(Game.GameCommPaths.LuaListPrePath + name);
    }

    static void AddMetaDefaults(IntPtr L)
    {
        PushFunction(L, l =>
        {
            int id = Marshal.ReadInt32(LuaDLL.lua_touserdata(l, 1));
            object o;
            if (objects.TryGetValue(id, out o))
            {
                objects.Remove(id);
                int mapped;
                if (objectIds.TryGetValue(o, out mapped) && mapped == id) objectIds.Remove(o);
            }
            return 0;
        });
        LuaDLL.lua_setfield(L, -2, "__gc");
        PushFunction(L, l => { var o = GetVarObject(l, 1); LuaDLL.lua_pushstring(l, o == null ? "null" : o.ToString()); return 1; });
        LuaDLL.lua_setfield(L, -2, "__tostring");
    }

    public void Start()
    {
        byte[] main = ReadLuaFile("Main");
        if (main != null) lua.DoBuffer(main, "@Main");
        CallLuaFunction("Main");
        updateFunc = lua.GetFunction("Update");
        lateUpdateFunc = lua.GetFunction("LateUpdate");
        fixedUpdateFunc = lua.GetFunction("FixedUpdate");
        isRunStart = true;
    }

    public void Update() { if (updateFunc != null) CallSafe(updateFunc, Time.deltaTime, Time.unscaledDeltaTime); }
    public void LateUpdate() { if (lateUpdateFunc != null) CallSafe(lateUpdateFunc); }
    public void FixedUpdate() { if (fixedUpdateFunc != null) CallSafe(fixedUpdateFunc, Time.fixedDeltaTime); }

    static void CallSafe(LuaFunction f, params object[] args)
    {
        try { f.Call(args); } catch (LuaScriptException e) { Debug.LogError(e.Message); }
    }

    /// Calls the Lua function at a dotted path; all its results, or null when it does not exist or fails.
    public object[] CallLuaFunction(string name, params object[] args)
    {
        if (lua == null) return null;
        IntPtr L = lua.L;
        int top = LuaDLL.lua_gettop(L);
        PushTraceback(L);
        lua.PushPath(name);
        if (LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TFUNCTION)
        {
            LuaDLL.lua_settop(L, top);
            return null;
        }
        foreach (var a in args) PushVarObject(L, a);
        string error = PCallRaw(L, top, args.Length);
        if (error != null)
        {
            // A failing call is logged and gives null here, while uLua's CallLuaFunction lets the
            // error out of LuaFunction.Call as a LuaScriptException.
            Debug.LogError(name + ": " + error);
            LuaDLL.lua_settop(L, top);
            return null;
        }
        var results = new object[LuaDLL.lua_gettop(L) - top - 1];
        for (int i = 0; i < results.Length; i++) results[i] = GetVarObject(L, top + 2 + i);
        LuaDLL.lua_settop(L, top);
        return results;
    }

    public object[] DoString(string chunk) { return lua.DoString(chunk); }

    public static void TotalDestroy()
    {
        if (instance != null && instance.lua != null) instance.lua.Dispose();
        instance = null;
        mainL = IntPtr.Zero;
        isRunStart = false;
        functions.Clear();
        objects.Clear();
        objectIds.Clear();
        metatables.Clear();
        LuaBinder.wrapList.Clear();
    }

    // ---- registration ----

    static void PushPathTable(IntPtr L, string path)
    {
        LuaDLL.lua_pushvalue(L, LuaDLL.LUA_GLOBALSINDEX);
        foreach (var part in path.Split('.'))
        {
            LuaDLL.lua_pushstring(L, part);
            LuaDLL.lua_rawget(L, -2);
            if (LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TTABLE)
            {
                LuaDLL.lua_pop(L, 1);
                LuaDLL.lua_newtable(L);
                LuaDLL.lua_pushstring(L, part);
                LuaDLL.lua_pushvalue(L, -2);
                LuaDLL.lua_rawset(L, -4);
            }
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_pop(L, 1);
        }
    }

    /// Builds index and newindex for a class from its methods, getters and setters; leaves both on the stack.
    static void PushClass(IntPtr L, string name, int methods, int getters, int setters, Type baseType, bool open)
    {
        LuaDLL.lua_rawgeti(L, REG, classRef);
        LuaDLL.lua_pushstring(L, name);
        LuaDLL.lua_pushvalue(L, methods);
        LuaDLL.lua_pushvalue(L, getters);
        LuaDLL.lua_pushvalue(L, setters);
        PushFunction(L, l => { if (baseType == null || !PushMetatable(l, baseType, true)) LuaDLL.lua_pushnil(l); return 1; });
        LuaDLL.lua_pushboolean(L, open);
        LuaDLL.lua_pcall(L, 6, 2, 0);
    }

    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        int top = LuaDLL.lua_gettop(L);
        LuaDLL.lua_newtable(L); int methods = top + 1;
        LuaDLL.lua_newtable(L); int getters = top + 2;
        LuaDLL.lua_newtable(L); int setters = top + 3;
        LuaDLL.lua_newtable(L); int meta = top + 4;
        PushPathTable(L, libName); int lib = top + 5;
        foreach (var f in fields)
        {
            if (f.getter != null) { PushFunction(L, f.getter); LuaDLL.lua_setfield(L, getters, f.name); }
            if (f.setter != null) { PushFunction(L, f.setter); LuaDLL.lua_setfield(L, setters, f.name); }
        }
        LuaDLL.lua_pushvalue(L, meta);
        AddMetaDefaults(L);
        LuaDLL.lua_pop(L, 1);
        foreach (var r in regs)
        {
            PushFunction(L, r.func);
            if (r.name.StartsWith("__")) { LuaDLL.lua_setfield(L, meta, r.name); continue; }
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setfield(L, methods, r.name);
            LuaDLL.lua_setfield(L, lib, r.name);
        }
        PushClass(L, libName, methods, getters, setters, baseType == typeof(object) ? null : baseType, false);
        LuaDLL.lua_setfield(L, meta, "__newindex");
        LuaDLL.lua_setfield(L, meta, "__index");
        LuaDLL.lua_pushvalue(L, meta);
        int metaRef = LuaDLL.luaL_ref(L, REG);
        // Name-only bindings use object as their type: they must not become the class of every object.
        if (t != typeof(object) || libName == "System.Object") metatables[t] = metaRef;

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_newtable(L); int none = LuaDLL.lua_gettop(L);
        PushClass(L, libName, none, getters, setters, null, true);
        LuaDLL.lua_setfield(L, none - 1, "__newindex");
        LuaDLL.lua_setfield(L, none - 1, "__index");
        LuaDLL.lua_pop(L, 1);
        LuaDLL.lua_setmetatable(L, lib);
        LuaDLL.lua_settop(L, top);
    }

    /// Enums: every reg but the last gives a value (read as a field of the lib), the last (IntToEnum) is a function.
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs)
    {
        var values = new LuaField[regs.Length - 1];
        for (int i = 0; i < values.Length; i++) values[i] = new LuaField(regs[i].name, regs[i].func, null);
        RegisterLib(L, libName, t, new[] { regs[regs.Length - 1] }, values, null);
    }

    static bool PushMetatable(IntPtr L, Type t, bool registeredOnly)
    {
        for (var c = t; c != null; c = c.BaseType)
        {
            int r;
            if (metatables.TryGetValue(c, out r)) { LuaDLL.lua_rawgeti(L, REG, r); return true; }
        }
        if (registeredOnly) return false;
        LuaDLL.lua_rawgeti(L, REG, plainMetaRef);
        return true;
    }

    // ---- pushing ----

    public static void PushObject(IntPtr L, object o)
    {
        if (o == null) { LuaDLL.lua_pushnil(L); return; }
        int id;
        LuaDLL.lua_rawgeti(L, REG, cacheRef);
        if (objectIds.TryGetValue(o, out id))
        {
            LuaDLL.lua_rawgeti(L, -1, id);
            if (LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TUSERDATA) { LuaDLL.lua_insert(L, -2); LuaDLL.lua_pop(L, 1); return; }
            LuaDLL.lua_pop(L, 1);
        }
        id = nextId++;
        objects[id] = o;
        objectIds[o] = id;
        Marshal.WriteInt32(LuaDLL.lua_newuserdata(L, (UIntPtr)4), id);
        PushMetatable(L, o.GetType(), false);
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_rawseti(L, -3, id);
        LuaDLL.lua_insert(L, -2);
        LuaDLL.lua_pop(L, 1);
    }

    public static void PushValue(IntPtr L, object o) { PushObject(L, o); }

    static void PushFields(IntPtr L, string names, params float[] values)
    {
        LuaDLL.lua_createtable(L, 0, values.Length);
        for (int i = 0; i < values.Length; i++) { LuaDLL.lua_pushnumber(L, values[i]); LuaDLL.lua_setfield(L, -2, names[i].ToString()); }
    }

    public static void Push(IntPtr L, bool b) { LuaDLL.lua_pushboolean(L, b); }
    public static void Push(IntPtr L, int n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, uint n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, long n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, ulong n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, float n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, double n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, string s) { if (s == null) LuaDLL.lua_pushnil(L); else LuaDLL.lua_pushstring(L, s); }
    public static void Push(IntPtr L, Type t) { PushObject(L, t); }
    public static void Push(IntPtr L, Enum e) { PushObject(L, e); }
    public static void Push(IntPtr L, Delegate d) { PushObject(L, d); }
    public static void Push(IntPtr L, IEnumerator e) { PushObject(L, e); }
    public static void Push(IntPtr L, UnityEngine.Object o) { if (o == null) LuaDLL.lua_pushnil(L); else PushObject(L, o); }
    public static void Push(IntPtr L, LuaStringBuffer b) { if (b == null || b.buffer == null) LuaDLL.lua_pushnil(L); else LuaDLL.lua_pushbytes(L, b.buffer); }
    public static void Push(IntPtr L, LuaBase o) { if (o == null) LuaDLL.lua_pushnil(L); else o.PushSelf(); }
    /// <summary>
    /// These reach Lua as plain tables that hold only number fields and have no metatable, so Lua
    /// code gets none of the methods of the Lua-side Vector3, Quaternion and Color classes that
    /// uLua builds them with.
    /// </summary>
    public static void Push(IntPtr L, Vector2 v) { PushFields(L, "xy", v.x, v.y); }
    public static void Push(IntPtr L, Vector3 v) { PushFields(L, "xyz", v.x, v.y, v.z); }
    public static void Push(IntPtr L, Vector4 v) { PushFields(L, "xyzw", v.x, v.y, v.z, v.w); }
    public static void Push(IntPtr L, Quaternion q) { PushFields(L, "xyzw", q.x, q.y, q.z, q.w); }
    public static void Push(IntPtr L, Color c) { PushFields(L, "rgba", c.r, c.g, c.b, c.a); }

    public static void PushArray(IntPtr L, Array array)
    {
        if (array == null) { LuaDLL.lua_pushnil(L); return; }
        LuaDLL.lua_createtable(L, array.Length, 0);
        for (int i = 0; i < array.Length; i++) { PushVarObject(L, array.GetValue(i)); LuaDLL.lua_rawseti(L, -2, i + 1); }
    }

    /// Pushes any C# value as the Lua value it maps to: numbers, strings, booleans, Lua references, vectors
    /// and colours as tables, arrays as tables, everything else as an object.
    public static void PushVarObject(IntPtr L, object o)
    {
        switch (o)
        {
            case null: LuaDLL.lua_pushnil(L); break;
            case bool b: Push(L, b); break;
            case string s: Push(L, s); break;
            case LuaBase r: Push(L, r); break;
            case LuaStringBuffer buf: Push(L, buf); break;
            case Vector2 v2: Push(L, v2); break;
            case Vector3 v3: Push(L, v3); break;
            case Vector4 v4: Push(L, v4); break;
            case Quaternion q: Push(L, q); break;
            case Color c: Push(L, c); break;
            case UnityEngine.Object u: Push(L, u); break;
            case Array a: PushArray(L, a); break;
            default:
                if (o is IConvertible && o.GetType().IsPrimitive) LuaDLL.lua_pushnumber(L, Convert.ToDouble(o));
                else PushObject(L, o);
                break;
        }
    }

    public static void SetValueObject(IntPtr L, int stackPos, object o)
    {
        int id = Marshal.ReadInt32(LuaDLL.lua_touserdata(L, stackPos));
        objects[id] = o;
    }

    // ---- reading ----

    /// The Lua value as C#: numbers as double, tables and functions as references, userdata as its object.
    public static object GetVarObject(IntPtr L, int stackPos)
    {
        switch (LuaDLL.lua_type(L, stackPos))
        {
            case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, stackPos);
            case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, stackPos);
            case LuaTypes.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, stackPos);
            case LuaTypes.LUA_TTABLE: return new LuaTable(L, stackPos);
            case LuaTypes.LUA_TFUNCTION: return new LuaFunction(L, stackPos);
            case LuaTypes.LUA_TUSERDATA:
                object o;
                return objects.TryGetValue(Marshal.ReadInt32(LuaDLL.lua_touserdata(L, stackPos)), out o) ? o : null;
            case LuaTypes.LUA_TLIGHTUSERDATA: return LuaDLL.lua_touserdata(L, stackPos);
            default: return null;
        }
    }

    /// The object of a userdata, else null (the wraps tell a table from nil themselves).
    public static object GetLuaObject(IntPtr L, int stackPos)
    {
        return LuaDLL.lua_type(L, stackPos) == LuaTypes.LUA_TUSERDATA ? GetVarObject(L, stackPos) : null;
    }

    static Exception ArgError(IntPtr L, int stackPos, string expected)
    {
        return new LuaScriptException("bad argument #" + stackPos + " (" + expected + " expected, got " + LuaDLL.lua_type(L, stackPos).ToString().Substring(5).ToLower() + ")");
    }

    public static double GetNumber(IntPtr L, int stackPos)
    {
        var t = LuaDLL.lua_type(L, stackPos);
        double d;
        if (t == LuaTypes.LUA_TNUMBER) return LuaDLL.lua_tonumber(L, stackPos);
        if (t == LuaTypes.LUA_TSTRING && double.TryParse(LuaDLL.lua_tostring(L, stackPos), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) return d;
        throw ArgError(L, stackPos, "number");
    }

    public static bool GetBoolean(IntPtr L, int stackPos) { return LuaDLL.lua_toboolean(L, stackPos); }

    public static string GetLuaString(IntPtr L, int stackPos)
    {
        switch (LuaDLL.lua_type(L, stackPos))
        {
            case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, stackPos);
            case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, stackPos).ToString(System.Globalization.CultureInfo.InvariantCulture);
            case LuaTypes.LUA_TNIL: case LuaTypes.LUA_TNONE: return null;
            default: var o = GetVarObject(L, stackPos); return o == null ? null : o.ToString();
        }
    }
    public static string GetString(IntPtr L, int stackPos) { return GetLuaString(L, stackPos); }

    public static LuaStringBuffer GetStringBuffer(IntPtr L, int stackPos)
    {
        var bytes = LuaDLL.lua_tobytes(L, stackPos);
        if (bytes == null && !LuaDLL.lua_isnil(L, stackPos)) throw ArgError(L, stackPos, "string");
        return bytes == null ? null : new LuaStringBuffer(bytes);
    }

    public static LuaFunction ToLuaFunction(IntPtr L, int stackPos) { return GetVarObject(L, stackPos) as LuaFunction; }
    public static LuaFunction GetLuaFunction(IntPtr L, int stackPos)
    {
        var t = LuaDLL.lua_type(L, stackPos);
        if (t != LuaTypes.LUA_TFUNCTION && t != LuaTypes.LUA_TNIL) throw ArgError(L, stackPos, "function");
        return ToLuaFunction(L, stackPos);
    }
    public static LuaTable GetLuaTable(IntPtr L, int stackPos)
    {
        var t = LuaDLL.lua_type(L, stackPos);
        if (t != LuaTypes.LUA_TTABLE && t != LuaTypes.LUA_TNIL) throw ArgError(L, stackPos, "table");
        return GetVarObject(L, stackPos) as LuaTable;
    }

    /// <summary>
    /// The name is not used, and anything but a userdata gives null, where uLua raises a Lua error
    /// naming the type when the object is missing.
    /// </summary>
    public static object GetNetObjectSelf(IntPtr L, int stackPos, string name)
    {
        return LuaDLL.lua_type(L, stackPos) == LuaTypes.LUA_TUSERDATA ? GetVarObject(L, stackPos) : null;
    }
    public static object GetUnityObjectSelf(IntPtr L, int stackPos, string name)
    {
        var o = GetNetObjectSelf(L, stackPos, name) as UnityEngine.Object;
        return o == null ? null : o;
    }

    /// The argument as an object of the type, converted from Lua numbers, tables and functions where it can be.
    public static object GetNetObject(IntPtr L, int stackPos, Type t)
    {
        var o = ConvertTo(GetVarObject(L, stackPos), t);
        if (o != null && !t.IsInstanceOfType(o)) throw ArgError(L, stackPos, t.Name);
        return o;
    }
    public static UnityEngine.Object GetUnityObject(IntPtr L, int stackPos, Type t)
    {
        var o = (UnityEngine.Object)GetNetObject(L, stackPos, t);
        return o == null ? null : o;
    }
    public static Type GetTypeObject(IntPtr L, int stackPos) { return (Type)GetNetObject(L, stackPos, typeof(Type)); }

    public static Vector2 GetVector2(IntPtr L, int stackPos) { return (Vector2)ConvertTo(GetLuaTable(L, stackPos), typeof(Vector2)); }
    public static Vector3 GetVector3(IntPtr L, int stackPos) { return (Vector3)ConvertTo(GetLuaTable(L, stackPos), typeof(Vector3)); }
    public static Vector4 GetVector4(IntPtr L, int stackPos) { return (Vector4)ConvertTo(GetLuaTable(L, stackPos), typeof(Vector4)); }
    public static Color GetColor(IntPtr L, int stackPos) { return (Color)ConvertTo(GetLuaTable(L, stackPos), typeof(Color)); }

    public static T[] GetArrayNumber<T>(IntPtr L, int stackPos) { return (T[])ConvertTo(GetLuaTable(L, stackPos), typeof(T[])); }
    public static string[] GetArrayString(IntPtr L, int stackPos) { return GetArrayNumber<string>(L, stackPos); }
    public static bool[] GetArrayBool(IntPtr L, int stackPos) { return GetArrayNumber<bool>(L, stackPos); }
    public static T[] GetArrayObject<T>(IntPtr L, int stackPos) { return GetArrayNumber<T>(L, stackPos); }

    static float Field(LuaTable t, string name) { var v = t[name]; return v == null ? 0f : (float)(double)v; }

    internal static object ConvertTo(object v, Type t)
    {
        if (v == null) return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
        if (t.IsInstanceOfType(v)) return v;
        if (v is double d)
        {
            if (t.IsEnum) return Enum.ToObject(t, (long)d);
            if (t.IsPrimitive) return Convert.ChangeType(d, t);
        }
        var table = v as LuaTable;
        var value = table == null ? null : FromTable(table, t);
        if (value == null) return v;
        // The table was read into a value: its registry reference is let go.
        table.Dispose();
        return value;
    }

    static object FromTable(LuaTable table, Type t)
    {
        if (t == typeof(Vector3)) return new Vector3(Field(table, "x"), Field(table, "y"), Field(table, "z"));
        if (t == typeof(Vector2)) return new Vector2(Field(table, "x"), Field(table, "y"));
        if (t == typeof(Vector4)) return new Vector4(Field(table, "x"), Field(table, "y"), Field(table, "z"), Field(table, "w"));
        if (t == typeof(Quaternion)) return new Quaternion(Field(table, "x"), Field(table, "y"), Field(table, "z"), Field(table, "w"));
        if (t == typeof(Color)) return new Color(Field(table, "r"), Field(table, "g"), Field(table, "b"), table["a"] == null ? 1f : Field(table, "a"));
        if (!t.IsArray) return null;
        var elem = t.GetElementType();
        var result = Array.CreateInstance(elem, table.Count);
        for (int i = 0; i < result.Length; i++) result.SetValue(ConvertTo(table[i + 1], elem), i);
        return result;
    }

    /// Whether the arguments from begin on can be read as the types, as the wraps choose among overloads.
    public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
    {
        for (int i = 0; i < types.Length; i++)
        {
            var t = types[i];
            var lt = LuaDLL.lua_type(L, begin + i);
            bool ok;
            if (t == typeof(object)) ok = true;
            else if (t == typeof(string)) ok = lt == LuaTypes.LUA_TSTRING || lt == LuaTypes.LUA_TNIL;
            else if (t == typeof(bool)) ok = lt == LuaTypes.LUA_TBOOLEAN;
            else if (t.IsPrimitive) ok = lt == LuaTypes.LUA_TNUMBER;
            else if (t == typeof(LuaFunction)) ok = lt == LuaTypes.LUA_TFUNCTION || lt == LuaTypes.LUA_TNIL;
            else if (t.IsArray) ok = lt == LuaTypes.LUA_TNIL || (lt == LuaTypes.LUA_TTABLE && CheckElements(L, begin + i, t.GetElementType()));
            else if (t == typeof(LuaTable) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color))
                ok = lt == LuaTypes.LUA_TTABLE;
            else if (lt == LuaTypes.LUA_TNIL) ok = !t.IsValueType;
            else if (lt == LuaTypes.LUA_TUSERDATA) { var o = GetVarObject(L, begin + i); ok = o == null || t.IsInstanceOfType(o); }
            else ok = t.IsEnum && lt == LuaTypes.LUA_TNUMBER;
            if (!ok) return false;
        }
        return true;
    }

    /// Whether every element of the table's array part can be read as the element type.
    static bool CheckElements(IntPtr L, int table, Type elem)
    {
        int n = LuaDLL.lua_objlen_int(L, table);
        for (int i = 1; i <= n; i++)
        {
            LuaDLL.lua_rawgeti(L, table, i);
            bool ok = CheckTypes(L, LuaDLL.lua_gettop(L), elem);
            LuaDLL.lua_pop(L, 1);
            if (!ok) return false;
        }
        return true;
    }
}
