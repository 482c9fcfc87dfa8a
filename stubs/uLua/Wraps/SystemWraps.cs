// Plain stand-ins for uLua's generated bindings of .NET types: each registers the type under its Lua
// name and its base, with no methods or fields. Generic types are named by their binder key, as
// Enumerator_int_int and KeyValuePair_int_int are.
using System;
using System.Collections;
using System.Collections.Generic;

public class DelegateWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "System.Delegate", typeof(Delegate), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class EnumWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "System.Enum", typeof(Enum), new LuaMethod[0], new LuaField[0], null); } }
public class IEnumeratorWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "System.Collections.IEnumerator", typeof(IEnumerator), new LuaMethod[0], new LuaField[0], null); } }
public class System_ObjectWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "System.Object", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class TypeWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "System.Type", typeof(Type), new LuaMethod[0], new LuaField[0], typeof(System.Reflection.MemberInfo)); } }
public class stringWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "System.String", typeof(string), new LuaMethod[0], new LuaField[0], typeof(object)); } }
// Dictionary_int_int has GetEnumerator, so Lua can copy a dictionary that C# hands it.
public class Dictionary_int_intWrap
{
    public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "Dictionary_int_int", typeof(Dictionary<int, int>), new[] { new LuaMethod("GetEnumerator", GetEnumerator) }, new LuaField[0], typeof(object)); }

    static int GetEnumerator(IntPtr L)
    {
        var d = (Dictionary<int, int>)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary_int_int");
        LuaScriptMgr.PushValue(L, d.GetEnumerator());
        return 1;
    }
}
