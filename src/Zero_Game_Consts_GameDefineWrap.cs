/*
 * Exposes the static flags of GameDefine to Lua as a read-only library registered under
 * "Zero.Game.Consts.GameDefine". Register builds two tables and binds them to the Lua state
 * through LuaScriptMgr.RegisterLib. The method table holds a constructor and a type lookup. In the
 * field table, every entry has a getter and no setter. Each getter pushes the current value of one
 * GameDefine member and reports one result, so Lua sees the value at the moment it reads it.
 * Register has to run before Lua code can reach any of these members through this library.
 */
using System;
using Zero.Game.Consts;
using LuaInterface;

public class Zero_Game_Consts_GameDefineWrap
{
	/// <summary>
	/// Cached Type of GameDefine, pushed unchanged by GetClassType on every call.
	/// </summary>
	private static Type classType = typeof(GameDefine);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods =
		{
			new LuaMethod("New", _CreateZero_Game_Consts_GameDefine),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Every entry passes null as its setter, so these names can be read from Lua but not
		// assigned. Adding a member here also needs a matching get_ method below.
		LuaField[] fields =
		{
			new LuaField("LOAD_ASSETBUNDLE", get_LOAD_ASSETBUNDLE, null),
			new LuaField("GAME_PUBLISH", get_GAME_PUBLISH, null),
			new LuaField("GAME_PUBLISH_NOTSHOWDEBUG", get_GAME_PUBLISH_NOTSHOWDEBUG, null),
			new LuaField("GAME_DEV_PUBLISH", get_GAME_DEV_PUBLISH, null),
			new LuaField("GAME_BETA_PUBLISH", get_GAME_BETA_PUBLISH, null),
			new LuaField("GAME_TEST_PUBLISH", get_GAME_TEST_PUBLISH, null),
			new LuaField("GAME_STABLE_PUBLISH", get_GAME_STABLE_PUBLISH, null),
			new LuaField("UNITY_EDITOR", get_UNITY_EDITOR, null),
			new LuaField("UNITY_IOS", get_UNITY_IOS, null),
			new LuaField("UNITY_ANDROID", get_UNITY_ANDROID, null),
			new LuaField("UNITY_STANDALONE_WIN", get_UNITY_STANDALONE_WIN, null),
			new LuaField("INNER_ENV", get_INNER_ENV, null),
			new LuaField("UPDATE_NOT_CDN", get_UPDATE_NOT_CDN, null),
			new LuaField("UPDATE_CDN", get_UPDATE_CDN, null),
			new LuaField("VER_TRUNK", get_VER_TRUNK, null),
			new LuaField("VER_TEST", get_VER_TEST, null),
			new LuaField("VER_PREVIEW", get_VER_PREVIEW, null),
			new LuaField("VER_HOTUPDATE", get_VER_HOTUPDATE, null),
			new LuaField("VER_RELEASE", get_VER_RELEASE, null),
			new LuaField("VER_BETATEST", get_VER_BETATEST, null),
			new LuaField("GAME_DEBUG", get_GAME_DEBUG, null),
			new LuaField("GAME_INNERNET", get_GAME_INNERNET, null),
			new LuaField("GAME_LIVE", get_GAME_LIVE, null),
		};

		// Binds both tables under the dotted name, with object as the base type.
		LuaScriptMgr.RegisterLib(L, "Zero.Game.Consts.GameDefine", typeof(GameDefine), methods, fields, typeof(object));
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as one called from native Lua code, which ahead-of-time
	/// compiled platforms need in order to create its entry point. Every callback in this class
	/// carries the same attribute.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Consts_GameDefine(IntPtr L)
	{
		// lua_gettop counts the arguments Lua passed, and only a call with none constructs an
		// object. GameDefine.New() pushes a new instance and reports one result, while
		// GameDefine.New(1) has a count of 1 and falls through to luaL_error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			GameDefine obj = new GameDefine();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Consts.GameDefine.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Returns one value, the cached classType.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LOAD_ASSETBUNDLE(IntPtr L)
	{
		// Every get_ method below follows this pattern: push the static member's current value and
		// return 1, the number of results left on the Lua stack. Values are read on each access,
		// not copied at registration.
		LuaScriptMgr.Push(L, GameDefine.LOAD_ASSETBUNDLE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_PUBLISH(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_PUBLISH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_PUBLISH_NOTSHOWDEBUG(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_PUBLISH_NOTSHOWDEBUG);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_DEV_PUBLISH(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_DEV_PUBLISH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_BETA_PUBLISH(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_BETA_PUBLISH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_TEST_PUBLISH(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_TEST_PUBLISH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_STABLE_PUBLISH(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_STABLE_PUBLISH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UNITY_EDITOR(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.UNITY_EDITOR);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UNITY_IOS(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.UNITY_IOS);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UNITY_ANDROID(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.UNITY_ANDROID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UNITY_STANDALONE_WIN(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.UNITY_STANDALONE_WIN);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_INNER_ENV(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.INNER_ENV);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UPDATE_NOT_CDN(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.UPDATE_NOT_CDN);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UPDATE_CDN(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.UPDATE_CDN);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VER_TRUNK(IntPtr L)
	{
		// The VER_ getters follow the same pattern. None of them reads the Lua stack, because a
		// static member needs no receiver object.
		LuaScriptMgr.Push(L, GameDefine.VER_TRUNK);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VER_TEST(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.VER_TEST);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VER_PREVIEW(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.VER_PREVIEW);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VER_HOTUPDATE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.VER_HOTUPDATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VER_RELEASE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.VER_RELEASE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VER_BETATEST(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.VER_BETATEST);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_DEBUG(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_DEBUG);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_INNERNET(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameDefine.GAME_INNERNET);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_LIVE(IntPtr L)
	{
		// This getter's name must match its LuaField entry in Register, since that table alone
		// ties the name Lua sees to this function.
		LuaScriptMgr.Push(L, GameDefine.GAME_LIVE);
		return 1;
	}
}
