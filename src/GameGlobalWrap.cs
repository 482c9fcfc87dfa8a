/// <summary>
/// Exposes GameGlobal's static state and two of its helpers to Lua under the global name
/// "GameGlobal". Register builds a table of four callable methods and nine fields, each field
/// backed by a getter and a setter callback, and passes both tables to LuaScriptMgr.RegisterLib.
/// Every callback follows the Lua C function convention: it reads arguments from the stack behind L
/// and returns the number of values it pushed back. The field accessors read and write GameGlobal's
/// static members directly, so Lua scripts and C# code share one set of values. Only New creates a
/// GameGlobal instance.
/// </summary>
public class GameGlobalWrap
{
	public static void Register(System.IntPtr L)
	{
		// The string in each entry is the key Lua scripts call, and the delegate is the static
		// callback it runs.
		LuaMethod[] reg = new LuaMethod[]
		{
			new LuaMethod("ResetAboutUpdateInfo", new LuaInterface.LuaCSFunction(ResetAboutUpdateInfo)),
			new LuaMethod("GetUpdateResultStr", new LuaInterface.LuaCSFunction(GetUpdateResultStr)),
			new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateGameGlobal)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
		};

		// Each entry gives the Lua-visible name, then its getter, then its setter, so every field
		// here is both readable and writable from Lua.
		LuaField[] field = new LuaField[]
		{
			new LuaField("mainCamera", new LuaInterface.LuaCSFunction(get_mainCamera), new LuaInterface.LuaCSFunction(set_mainCamera)),
			new LuaField("uiCamera", new LuaInterface.LuaCSFunction(get_uiCamera), new LuaInterface.LuaCSFunction(set_uiCamera)),
			new LuaField("uiCanvas", new LuaInterface.LuaCSFunction(get_uiCanvas), new LuaInterface.LuaCSFunction(set_uiCanvas)),
			new LuaField("uiCanvasRT", new LuaInterface.LuaCSFunction(get_uiCanvasRT), new LuaInterface.LuaCSFunction(set_uiCanvasRT)),
			new LuaField("commonAB", new LuaInterface.LuaCSFunction(get_commonAB), new LuaInterface.LuaCSFunction(set_commonAB)),
			new LuaField("font", new LuaInterface.LuaCSFunction(get_font), new LuaInterface.LuaCSFunction(set_font)),
			new LuaField("hasUpdate", new LuaInterface.LuaCSFunction(get_hasUpdate), new LuaInterface.LuaCSFunction(set_hasUpdate)),
			new LuaField("isAllSuccessful", new LuaInterface.LuaCSFunction(get_isAllSuccessful), new LuaInterface.LuaCSFunction(set_isAllSuccessful)),
			new LuaField("downloadFailedInfoList", new LuaInterface.LuaCSFunction(get_downloadFailedInfoList), new LuaInterface.LuaCSFunction(set_downloadFailedInfoList)),
		};

		// The type passed last is object, so GameGlobal is registered with no richer base type.
		LuaScriptMgr.RegisterLib(L, "GameGlobal", typeof(GameGlobal), reg, field, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGameGlobal(System.IntPtr L)
	{
		// lua_gettop returns how many values are on the stack, which is the number of arguments
		// Lua passed to New.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// New accepts no arguments; a call such as GameGlobal.New(1) leaves a count of 1 and
		// reaches the error branch.
		if (count == 0)
		{
			GameGlobal obj = new GameGlobal();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: GameGlobal.New");
		}

		// Only the error branch reaches this line, and it reports no results pushed.
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// classType is a static field set to typeof(GameGlobal), so this always pushes the same
		// Type.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_mainCamera(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.mainCamera);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiCamera(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.uiCamera);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiCanvas(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.uiCanvas);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiCanvasRT(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.uiCanvasRT);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_commonAB(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.commonAB);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_font(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.font);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_hasUpdate(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.hasUpdate);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isAllSuccessful(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, GameGlobal.isAllSuccessful);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_downloadFailedInfoList(System.IntPtr L)
	{
		// PushObject is used here, as in New, instead of the Push overloads the other getters use.
		LuaScriptMgr.PushObject(L, GameGlobal.downloadFailedInfoList);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_mainCamera(System.IntPtr L)
	{
		// The value being assigned is read from stack index 3, and GetUnityObject is given the
		// expected Camera type before the cast; the other Unity-object setters follow the same
		// pattern with their own types.
		GameGlobal.mainCamera = (UnityEngine.Camera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Camera));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiCamera(System.IntPtr L)
	{
		GameGlobal.uiCamera = (UnityEngine.Camera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Camera));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiCanvas(System.IntPtr L)
	{
		GameGlobal.uiCanvas = (UnityEngine.Canvas)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Canvas));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiCanvasRT(System.IntPtr L)
	{
		GameGlobal.uiCanvasRT = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.RectTransform));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_commonAB(System.IntPtr L)
	{
		GameGlobal.commonAB = (UnityEngine.AssetBundle)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.AssetBundle));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_font(System.IntPtr L)
	{
		GameGlobal.font = (UnityEngine.Font)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Font));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_hasUpdate(System.IntPtr L)
	{
		// The boolean setters read index 3 with GetBoolean instead of GetUnityObject, since the
		// value is not a Unity object.
		GameGlobal.hasUpdate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isAllSuccessful(System.IntPtr L)
	{
		GameGlobal.isAllSuccessful = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_downloadFailedInfoList(System.IntPtr L)
	{
		// The list is a plain .NET object, so it is read with GetNetObject and cast to
		// List<string>.
		GameGlobal.downloadFailedInfoList = (System.Collections.Generic.List<System.String>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<System.String>));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ResetAboutUpdateInfo(System.IntPtr L)
	{
		// Calls straight into GameGlobal and returns 0 because nothing is pushed back to Lua.
		GameGlobal.ResetAboutUpdateInfo();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetUpdateResultStr(System.IntPtr L)
	{
		// The string from GameGlobal is pushed as the single result, hence the return of 1.
		string o = GameGlobal.GetUpdateResultStr();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Computed once when the class is initialized and reused on every GetClassType call.
	/// </summary>
	static System.Type classType = typeof(GameGlobal);
}
