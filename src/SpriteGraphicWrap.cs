/*
 * Exposes SpriteGraphic to Lua, registered with MaskableGraphic as its base type. It provides
 * UpdateMaterial, the New and GetClassType helpers, equality, and two fields; mainTexture is
 * registered with no setter, so Lua can only read it. Every field accessor follows one pattern:
 * fetch the object at stack index 1, and if that gives null, raise an error whose text depends on
 * the Lua type of that value.
 */
using System;
using LuaInterface;

public class SpriteGraphicWrap
{
	public static void Register(IntPtr L)
	{
        LuaMethod[] regs = new LuaMethod[]
        {
			new LuaMethod("UpdateMaterial", UpdateMaterial),
			new LuaMethod("New", _CreateSpriteGraphic),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
        };

        LuaField[] fields = new LuaField[]
        {
			new LuaField("m_spriteAsset", get_m_spriteAsset, set_m_spriteAsset),
			new LuaField("mainTexture", get_mainTexture, null),
        };
        LuaScriptMgr.RegisterLib(L, "SpriteGraphic", typeof(SpriteGraphic), regs, fields, typeof(UnityEngine.UI.MaskableGraphic));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSpriteGraphic(IntPtr L)
	{
		LuaDLL.luaL_error(L, "SpriteGraphic class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_m_spriteAsset(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        SpriteGraphic obj = (SpriteGraphic)o;

        if (obj == null)
        {
            // A table at index 1 means the caller indexed a plain Lua table, not a SpriteGraphic,
            // so the member is reported as unknown. Any other type, nil included, is reported as
            // indexing a nil value.
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name m_spriteAsset");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index m_spriteAsset on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.m_spriteAsset);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_mainTexture(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        SpriteGraphic obj = (SpriteGraphic)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name mainTexture");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index mainTexture on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.mainTexture);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_m_spriteAsset(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        SpriteGraphic obj = (SpriteGraphic)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name m_spriteAsset");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index m_spriteAsset on a nil value");
            }
        }

        // The new value sits at stack index 3, after the object and the field key. It is read as a
        // Unity object of type SpriteAsset before assignment.
        obj.m_spriteAsset = (SpriteAsset)LuaScriptMgr.GetUnityObject(L, 3, typeof(SpriteAsset));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int UpdateMaterial(IntPtr L)
    {
        // GetUnityObjectSelf takes the receiver from index 1, checked against the type name
        // SpriteGraphic. UpdateMaterial pushes nothing back, so the callback returns 0 results.
        SpriteGraphic obj = (SpriteGraphic)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SpriteGraphic");
        obj.UpdateMaterial();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        UnityEngine.Object o1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object o2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // This is the same comparison as in the manager wrap: Unity's == operator, with non-Unity
        // values turned into null by the as cast.
        bool o3 = (o1 == o2);
        LuaScriptMgr.Push(L, o3);
        return 1;
    }

	static Type classType = typeof(SpriteGraphic);
}
