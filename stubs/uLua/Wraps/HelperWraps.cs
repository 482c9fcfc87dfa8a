// Plain stand-ins for uLua's generated bindings of the uLua/LuaFramework helper types Debugger, Util
// and AppConst, which exist nowhere in the project: each registers the name only.
using System;

public class DebuggerWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "Debugger", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class UtilWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "Util", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class AppConstWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "AppConst", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
