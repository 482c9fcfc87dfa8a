/*
 * Exposes Game.GameCommPaths to Lua scripts through LuaScriptMgr. Register builds a table of two
 * methods, a constructor and a type lookup, plus thirteen fields under the name
 * "Game.GameCommPaths". Each entry is backed by a static callback that pushes one value onto the
 * Lua stack and returns 1, the number of results it leaves there. Every field is given a getter
 * but a null setter, so this code provides no handler for assigning them from Lua. Register must
 * run on a Lua state before scripts can reach the class.
 */
using System;
using LuaInterface;

public class Game_GameCommPathsWrap
{
	/// <summary>
	/// Cached once per process so GetClassType pushes the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(Game.GameCommPaths);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("New", _CreateGame_GameCommPaths), new LuaMethod("GetClassType",
			GetClassType),
		};
		// Each entry pairs the name Lua code reads with the getter below that serves it; the third
		// argument, the setter, is null for all thirteen.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ABDepListFilePath", get_ABDepListFilePath, null), new LuaField(
			"ShaderListFilePath", get_ShaderListFilePath, null), new LuaField("LuaListPrePath",
			get_LuaListPrePath, null), new LuaField("LuaListFilePath", get_LuaListFilePath, null
			), new LuaField("FontFilePath", get_FontFilePath, null), new LuaField(
			"FirstLoadViewFilePath", get_FirstLoadViewFilePath, null), new LuaField("FirstLoadTextsFilePath",
			get_FirstLoadTextsFilePath, null), new LuaField("DefaultModelFilePath", get_DefaultModelFilePath
			, null), new LuaField("UIAtlasFromSpritePackerFilePath", get_UIAtlasFromSpritePackerFilePath
			, null), new LuaField("ShaderFilePath", get_ShaderFilePath, null), new LuaField(
			"RawDirPath", get_RawDirPath, null), new LuaField("RawDirFileListPath", get_RawDirFileListPath
			, null), new LuaField("LoadingTipsDataFilePath", get_LoadingTipsDataFilePath, 
			null),
		};
		LuaScriptMgr.RegisterLib(L, "Game.GameCommPaths", typeof(Game.GameCommPaths), methods
			, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_GameCommPaths(IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which here are the arguments the Lua
		// caller passed to New.
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments constructs an instance; for example, calling New with one
		// argument gives a count of 1 and goes to the error branch.
		if (count == 0)
		{
			Game.GameCommPaths obj = new Game.GameCommPaths();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Raises a Lua error with this message, so the caller sees the failure rather than
			// receiving nil.
			LuaDLL.luaL_error(L, "invalid arguments to method: Game.GameCommPaths.New");
			return 0;
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ABDepListFilePath(IntPtr L)
	{
		// Reads the static member at call time, so Lua sees its current value rather than one
		// captured at registration.
		LuaScriptMgr.Push(L, Game.GameCommPaths.ABDepListFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ShaderListFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.ShaderListFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LuaListPrePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.LuaListPrePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LuaListFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.LuaListFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FontFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.FontFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FirstLoadViewFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.FirstLoadViewFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FirstLoadTextsFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.FirstLoadTextsFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DefaultModelFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.DefaultModelFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIAtlasFromSpritePackerFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.UIAtlasFromSpritePackerFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ShaderFilePath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.ShaderFilePath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_RawDirPath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.RawDirPath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_RawDirFileListPath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Game.GameCommPaths.RawDirFileListPath);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LoadingTipsDataFilePath(IntPtr L)
	{
		// Follows the same pattern as the other getters: it pushes one value and returns 1.
		LuaScriptMgr.Push(L, Game.GameCommPaths.LoadingTipsDataFilePath);
		return 1;
	}
}
