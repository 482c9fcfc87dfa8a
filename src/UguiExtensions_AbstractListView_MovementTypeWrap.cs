/// <summary>
/// Exposes the AbstractListView.MovementType enum to Lua as a library of four named values plus an
/// IntToEnum converter. Register hands the enums table to LuaScriptMgr.RegisterLib under the dotted
/// name. Each getter pushes one enum value boxed as System.Enum and returns 1, which is the count
/// of values left for Lua.
/// </summary>
public class UguiExtensions_AbstractListView_MovementTypeWrap {
    public static void Register(System.IntPtr L) {
        LuaScriptMgr.RegisterLib(L, "UguiExtensions.AbstractListView.MovementType", typeof(UguiExtensions.AbstractListView.MovementType), enums);
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetUnrestricted(System.IntPtr L) {
        LuaScriptMgr.Push(L, (System.Enum)UguiExtensions.AbstractListView.MovementType.Unrestricted);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetElastic(System.IntPtr L) {
        LuaScriptMgr.Push(L, (System.Enum)UguiExtensions.AbstractListView.MovementType.Elastic);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClamped(System.IntPtr L) {
        LuaScriptMgr.Push(L, (System.Enum)UguiExtensions.AbstractListView.MovementType.Clamped);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClampedForDistance(System.IntPtr L) {
        LuaScriptMgr.Push(L, (System.Enum)UguiExtensions.AbstractListView.MovementType.ClampedForDistance);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int IntToEnum(System.IntPtr L) {
        // lua_tonumber yields a double, and the int cast truncates toward zero, so 2.9 becomes 2.
        int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        // A C# enum cast accepts any int, so a number that matches no named member still produces
        // a MovementType value.
        UguiExtensions.AbstractListView.MovementType o = (UguiExtensions.AbstractListView.MovementType)arg0;
        LuaScriptMgr.Push(L, (System.Enum)o);
        return 1;
    }
    /// <summary>
    /// Register reads this field. Each entry pairs the name Lua sees with its callback, so a new
    /// enum member needs both a getter and an entry here.
    /// </summary>
    static LuaMethod[] enums = new LuaMethod[] {
        new LuaMethod("Unrestricted", new LuaInterface.LuaCSFunction(GetUnrestricted)),
        new LuaMethod("Elastic", new LuaInterface.LuaCSFunction(GetElastic)),
        new LuaMethod("Clamped", new LuaInterface.LuaCSFunction(GetClamped)),
        new LuaMethod("ClampedForDistance", new LuaInterface.LuaCSFunction(GetClampedForDistance)),
        new LuaMethod("IntToEnum", new LuaInterface.LuaCSFunction(IntToEnum)),
    };
}
