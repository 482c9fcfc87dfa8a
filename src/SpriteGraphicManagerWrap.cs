/*
 * Exposes SpriteGraphicManager to Lua. Register builds a table of methods and an empty field
 * table, then passes both to LuaScriptMgr.RegisterLib under the name SpriteGraphicManager, with
 * MonoBehaviour as the base type. Each callback reads its arguments from the Lua stack at L and
 * returns the number of results it pushed.
 */
using System;
using LuaInterface;

public class SpriteGraphicManagerWrap
{
	public static void Register(IntPtr L)
	{
        LuaMethod[] regs = new LuaMethod[]
        {
			new LuaMethod("UpdateSpriteInfor", UpdateSpriteInfor),
			new LuaMethod("New", _CreateSpriteGraphicManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
        };

        LuaField[] fields = new LuaField[]
        {
        };
        LuaScriptMgr.RegisterLib(L, "SpriteGraphicManager", typeof(SpriteGraphicManager), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSpriteGraphicManager(IntPtr L)
	{
		// Lua cannot construct this component, so calling New raises a Lua error instead, and the
		// callback reports no results.
		LuaDLL.luaL_error(L, "SpriteGraphicManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int UpdateSpriteInfor(IntPtr L)
    {
        SpriteGraphicManager obj = (SpriteGraphicManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SpriteGraphicManager");
        obj.UpdateSpriteInfor();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        UnityEngine.Object o1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object o2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // This uses Unity's overloaded == operator, so a destroyed object compares equal to nil. A
        // non-Unity value becomes null through the as cast, so any two such values compare equal.
        bool o3 = (o1 == o2);
        LuaScriptMgr.Push(L, o3);
        return 1;
    }

	static Type classType = typeof(SpriteGraphicManager);
}
