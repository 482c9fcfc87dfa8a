/*
 * Exposes the C# sound manager type to Lua scripts through LuaInterface. Register builds one table
 * of callable methods and one table of field accessors, then hands both to
 * LuaScriptMgr.RegisterLib under the full type name. Each callback reads its arguments from the
 * Lua stack, with the manager object at slot 1, and converts them to C# types. It then calls the
 * real member and pushes any result back, returning how many values it pushed. Lua gets the object
 * through the static instance field, since New only raises an error.
 */
using System;
using LuaInterface;

public class Game_Manager_SoundFxManagerWrap
{
	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(Game.Manager.SoundFxManager);

	/// <summary>
	/// Must run against a Lua state before any script touches Game.Manager.SoundFxManager, because
	/// the binding table only exists after RegisterLib. Each entry pairs the Lua-visible name with
	/// the static callback below.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("doPlayBG", doPlayBG),
			new LuaMethod("doPlayCommonBg", doPlayCommonBg),
			new LuaMethod("PlayUISound", PlayUISound),
			new LuaMethod("PlayDialogueSound", PlayDialogueSound),
			new LuaMethod("changeSceneBG", changeSceneBG),
			new LuaMethod("switchBGState", switchBGState),
			new LuaMethod("clearSoundCall", clearSoundCall),
			new LuaMethod("doPlaySkillSoundIndeed", doPlaySkillSoundIndeed),
			new LuaMethod("doPlayXGSound", doPlayXGSound),
			new LuaMethod("clearAudioChannels", clearAudioChannels),
			new LuaMethod("OnSoundSettingChange", OnSoundSettingChange),
			new LuaMethod("doPlaySound", doPlaySound),
			new LuaMethod("New", _CreateGame_Manager_SoundFxManager),
			new LuaMethod("GetClassType", GetClassType),
		};
		
		// Each field entry holds a getter and a setter callback. A null setter makes that field
		// read-only from Lua, which is the case for the two channel constants and instance.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("soundCall", get_soundCall, set_soundCall),
			new LuaField("counter", get_counter, set_counter),
			new LuaField("useLocalSound", get_useLocalSound, set_useLocalSound),
			new LuaField("AudioListenerObj", get_AudioListenerObj, set_AudioListenerObj),
			new LuaField("enableSound", get_enableSound, set_enableSound),
			new LuaField("AUDIO_CHANNEL_MUSIC", get_AUDIO_CHANNEL_MUSIC, null),
			new LuaField("AUDIO_CHANNEL_SOUND", get_AUDIO_CHANNEL_SOUND, null),
			new LuaField("MAX_CHANNEL_COUNT", get_MAX_CHANNEL_COUNT, set_MAX_CHANNEL_COUNT),
			new LuaField("instance", get_instance, null),
			new LuaField("UISoundVolume", get_UISoundVolume, set_UISoundVolume),
			new LuaField("DialogueSoundVolume", get_DialogueSoundVolume, set_DialogueSoundVolume),
		};

		// The last argument, typeof(object), is passed as the base type for the registered
		// library.
		LuaScriptMgr.RegisterLib(L, "Game.Manager.SoundFxManager", typeof(Game.Manager.SoundFxManager), regs, fields, typeof(object));
	}

	/// <summary>
	/// Bound to the Lua name New so that a script calling it gets a clear error instead of a nil
	/// result. Scripts must use the instance field to reach a manager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Manager_SoundFxManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Game.Manager.SoundFxManager class does not have a constructor function");
		// Reached only if luaL_error returns. Under the Lua C API it raises an error and does not
		// return.
		return 0;
	}

	/// <summary>
	/// Takes no arguments from the stack and always pushes one value, the cached Type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Field getters run as index callbacks, with the manager object at stack slot 1. A null result
	/// is reported in one of two ways. When slot 1 is a table, the name is treated as an unknown
	/// member. Otherwise the script indexed a nil or foreign value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_soundCall(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name soundCall");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index soundCall on a nil value");
			}
		}

		// Uses PushObject because soundCall is a reference-type list, so Lua receives a handle to
		// it rather than a converted value. The dereference relies on luaL_error above not
		// returning when obj is null.
		LuaScriptMgr.PushObject(L, obj.soundCall);
		return 1;
	}

	/// <summary>
	/// Same null check as get_soundCall. The int counter is pushed as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_counter(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name counter");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index counter on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.counter);
		return 1;
	}

	/// <summary>
	/// Pushes the bool as a Lua boolean after the same null check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_useLocalSound(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name useLocalSound");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index useLocalSound on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.useLocalSound);
		return 1;
	}

	/// <summary>
	/// The GameObject is pushed through the generic Push overload, unlike soundCall, which uses
	/// PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AudioListenerObj(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AudioListenerObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AudioListenerObj on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AudioListenerObj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enableSound(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name enableSound");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index enableSound on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.enableSound);
		return 1;
	}

	/// <summary>
	/// Pushes the literal 0 without reading slot 1, so it works on the class table as well as on an
	/// instance. There is no setter, so Lua cannot change it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AUDIO_CHANNEL_MUSIC(IntPtr L)
	{
		LuaScriptMgr.Push(L, 0);
		return 1;
	}

	/// <summary>
	/// Same as the music channel getter, but the pushed value is 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AUDIO_CHANNEL_SOUND(IntPtr L)
	{
		LuaScriptMgr.Push(L, 1);
		return 1;
	}

	/// <summary>
	/// Reads from the instance, unlike the two channel getters, so it needs a valid manager at slot
	/// 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MAX_CHANNEL_COUNT(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MAX_CHANNEL_COUNT");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MAX_CHANNEL_COUNT on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.MAX_CHANNEL_COUNT);
		return 1;
	}

	/// <summary>
	/// Static access: ignores the stack and pushes the shared manager, which is how scripts get a
	/// usable object. If the static is null, whatever PushObject does with null is what Lua
	/// receives.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Game.Manager.SoundFxManager.instance);
		return 1;
	}

	/// <summary>
	/// Volume getters push the float field. Lua stores it as a double, so it keeps its float
	/// precision.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UISoundVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name UISoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index UISoundVolume on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.UISoundVolume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DialogueSoundVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name DialogueSoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index DialogueSoundVolume on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.DialogueSoundVolume);
		return 1;
	}

	/// <summary>
	/// Field setters run as newindex callbacks. Slot 1 holds the object, slot 2 the field name, and
	/// slot 3 the new value, which is why every setter reads slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_soundCall(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name soundCall");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index soundCall on a nil value");
			}
		}

		// GetNetObject checks the slot-3 value against List<string> before the cast, so a plain
		// Lua table is not turned into a list here.
		obj.soundCall = (System.Collections.Generic.List<System.String>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<System.String>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_counter(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name counter");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index counter on a nil value");
			}
		}

		// Lua numbers are doubles. The cast truncates toward zero, so 2.9 becomes 2 and -2.9
		// becomes -2.
		obj.counter = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_useLocalSound(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name useLocalSound");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index useLocalSound on a nil value");
			}
		}

		// GetBoolean reads slot 3 as a Lua boolean.
		obj.useLocalSound = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AudioListenerObj(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AudioListenerObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AudioListenerObj on a nil value");
			}
		}

		// GetUnityObject converts slot 3 to a GameObject. The cast matches the declared field
		// type.
		obj.AudioListenerObj = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enableSound(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name enableSound");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index enableSound on a nil value");
			}
		}

		// Same conversion as useLocalSound, for the enableSound flag.
		obj.enableSound = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MAX_CHANNEL_COUNT(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MAX_CHANNEL_COUNT");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MAX_CHANNEL_COUNT on a nil value");
			}
		}

		// Truncated to int in the same way as counter. No range check is made here against the
		// channel setup.
		obj.MAX_CHANNEL_COUNT = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UISoundVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name UISoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index UISoundVolume on a nil value");
			}
		}

		// The double from Lua is narrowed to float, so a value such as 0.1 is stored as the
		// nearest single-precision number.
		obj.UISoundVolume = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DialogueSoundVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name DialogueSoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index DialogueSoundVolume on a nil value");
			}
		}

		// Narrowed to float in the same way as UISoundVolume.
		obj.DialogueSoundVolume = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Method callbacks fetch self with GetNetObjectSelf at slot 1, so scripts must call them with
	/// colon syntax. Real arguments start at slot 2. This one returns 1 because it pushes the
	/// AudioSource that the manager returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doPlayBG(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		UnityEngine.AudioSource o = obj.doPlayBG(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Reads one string and three numbers from slots 2 to 5, each narrowed from double to float, in
	/// the order the C# method takes them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doPlayCommonBg(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		System.Single arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		UnityEngine.AudioSource o = obj.doPlayCommonBg(arg0,arg1,arg2,arg3);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Void method, so nothing is pushed and the callback returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayUISound(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.PlayUISound(arg0);
		return 0;
	}

	/// <summary>
	/// Same shape as PlayUISound: one string argument and no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayDialogueSound(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.PlayDialogueSound(arg0);
		return 0;
	}

	/// <summary>
	/// Passes the single string from slot 2 and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changeSceneBG(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.changeSceneBG(arg0);
		return 0;
	}

	/// <summary>
	/// Both flags come from slots 2 and 3, in that order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int switchBGState(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.switchBGState(arg0,arg1);
		return 0;
	}

	/// <summary>
	/// Needs only self. Any extra Lua arguments are ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearSoundCall(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		obj.clearSoundCall();
		return 0;
	}

	/// <summary>
	/// Pushes the GameObject returned by the manager, so the Lua caller receives one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doPlaySkillSoundIndeed(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject o = obj.doPlaySkillSoundIndeed(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// The stack count picks the C# overload. Self, name and target make 3. A fourth slot adds a
	/// float argument. For example, mgr:doPlayXGSound("a", go, 1.5) gives a count of 4 and calls
	/// the three-argument overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doPlayXGSound(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 3)
		{
			Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject o = obj.doPlayXGSound(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 4)
		{
			Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
			System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			UnityEngine.GameObject o = obj.doPlayXGSound(arg0,arg1,arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			// Any other argument count, including a forgotten colon that drops self, ends here.
			LuaDLL.luaL_error(L, "invalid arguments to method: Game.Manager.SoundFxManager.doPlayXGSound");
		}

		// Reached only if luaL_error returns.
		return 0;
	}

	/// <summary>
	/// A count of 1 means only self was passed and calls the parameterless overload. A count of 2
	/// passes slot 2 as an int, truncated from the Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearAudioChannels(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
			obj.clearAudioChannels();
			return 0;
		}
		else if (count == 2)
		{
			Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
			System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			obj.clearAudioChannels(arg0);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Game.Manager.SoundFxManager.clearAudioChannels");
		}

		return 0;
	}

	/// <summary>
	/// The int setting argument comes from slot 2, truncated toward zero, and the flag comes from
	/// slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnSoundSettingChange(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.OnSoundSettingChange(arg0,arg1);
		return 0;
	}

	/// <summary>
	/// Takes seven arguments from slots 2 to 8, in the C# parameter order. These are three strings,
	/// a bool, a float, an int and a GameObject. Shifting any slot would feed values to the wrong
	/// parameter, since the reads are positional and use no names.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doPlaySound(IntPtr L)
	{
		Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		System.String arg2 = LuaScriptMgr.GetLuaString(L, 4);
		System.Boolean arg3 = LuaScriptMgr.GetBoolean(L, 5);
		System.Single arg4 = (float)LuaScriptMgr.GetNumber(L, 6);
		System.Int32 arg5 = (int)LuaScriptMgr.GetNumber(L, 7);
		UnityEngine.GameObject arg6 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 8, typeof(UnityEngine.GameObject));
		UnityEngine.AudioSource o = obj.doPlaySound(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
		// Pushes the returned AudioSource, so the Lua call yields one value.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
