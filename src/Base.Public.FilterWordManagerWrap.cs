/*
 * Lets Lua scripts use Base.Public.FilterWordManager, whose members exposed here are all static
 * apart from the parameterless constructor. From Lua, scripts can set the load-complete callback,
 * add further callbacks, start loading, and check or filter a string against a filter type. A Lua
 * function passed as a callback is wrapped in a C# Action lambda that calls back into Lua. The
 * lambda holds the Lua function for as long as the delegate is kept. Four fields are string
 * arrays, and whiteNameFilterString is a single string.
 */
using System;
using LuaInterface;

public class Base_Public_FilterWordManagerWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("AddLoadCompletedCallback", AddLoadCompletedCallback),
			new LuaMethod("LoadWorld", LoadWorld),
			new LuaMethod("ContainWord", ContainWord),
			new LuaMethod("FilterContent", FilterContent),
			new LuaMethod("ContainsFilter", ContainsFilter),
			new LuaMethod("ContainsFilterCh", ContainsFilterCh),
			new LuaMethod("New", _CreateBase_Public_FilterWordManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("LoadComplete", get_LoadComplete, set_LoadComplete),
			new LuaField("chatFilterString", get_chatFilterString, set_chatFilterString),
			new LuaField("nameFilterString", get_nameFilterString, set_nameFilterString),
			new LuaField("whiteNameFilterString", get_whiteNameFilterString, set_whiteNameFilterString),
			new LuaField("FilterCh", get_FilterCh, set_FilterCh),
		};

		LuaScriptMgr.RegisterLib(L, "Base.Public.FilterWordManager", typeof(Base.Public.FilterWordManager), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBase_Public_FilterWordManager(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The constructor takes no arguments; passing any raises a Lua error.
		if (count == 0)
		{
			Base.Public.FilterWordManager obj = new Base.Public.FilterWordManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Public.FilterWordManager.New");
		}

		return 0;
	}

	static Type classType = typeof(Base.Public.FilterWordManager);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LoadComplete(IntPtr L)
	{
		// The cast to Delegate makes overload resolution pick the Delegate form of Push.
		LuaScriptMgr.Push(L, (Delegate)Base.Public.FilterWordManager.LoadComplete);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_chatFilterString(IntPtr L)
	{
		LuaScriptMgr.PushArray(L, Base.Public.FilterWordManager.chatFilterString);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nameFilterString(IntPtr L)
	{
		LuaScriptMgr.PushArray(L, Base.Public.FilterWordManager.nameFilterString);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_whiteNameFilterString(IntPtr L)
	{
		// Unlike the other filter fields, this one is a single string, so it is pushed with Push
		// rather than PushArray and set with GetString.
		LuaScriptMgr.Push(L, Base.Public.FilterWordManager.whiteNameFilterString);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FilterCh(IntPtr L)
	{
		LuaScriptMgr.PushArray(L, Base.Public.FilterWordManager.FilterCh);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LoadComplete(IntPtr L)
	{
		// Slot 3 holds the assigned value. A Lua function is wrapped in a lambda, and anything
		// else is read as an existing .NET Action object.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 // Plain assignment replaces any previous LoadComplete delegate, including one built
			 // from an earlier Lua function.
			 Base.Public.FilterWordManager.LoadComplete = (Action)LuaScriptMgr.GetNetObject(L, 3, typeof(Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			Base.Public.FilterWordManager.LoadComplete = () =>
			{
				// The Lua function is called with no arguments, and its results are discarded
				// because the delegate is an Action.
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_chatFilterString(IntPtr L)
	{
		// Setting replaces the whole array with one built from the Lua value in slot 3.
		Base.Public.FilterWordManager.chatFilterString = LuaScriptMgr.GetArrayString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nameFilterString(IntPtr L)
	{
		Base.Public.FilterWordManager.nameFilterString = LuaScriptMgr.GetArrayString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_whiteNameFilterString(IntPtr L)
	{
		Base.Public.FilterWordManager.whiteNameFilterString = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FilterCh(IntPtr L)
	{
		Base.Public.FilterWordManager.FilterCh = LuaScriptMgr.GetArrayString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLoadCompletedCallback(IntPtr L)
	{
		Action arg0 = null;
		// This method is called statically, so the callback sits in slot 1 rather than slot 3 as
		// in the field setter.
		LuaTypes funcType = LuaDLL.lua_type(L, 1);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (Action)LuaScriptMgr.GetNetObject(L, 1, typeof(Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
			arg0 = () =>
			{
				func.Call();
			};
		}

		Base.Public.FilterWordManager.AddLoadCompletedCallback(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadWorld(IntPtr L)
	{
		// LoadWorld takes no arguments and returns nothing to Lua.
		Base.Public.FilterWordManager.LoadWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ContainWord(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Slot 2 is fetched as a .NET object and cast to FilterType, so Lua must pass a FilterType
		// value there. ContainWord returns a string, while ContainsFilter below returns a bool for
		// the same two arguments.
		Base.Public.FilterWordManager.FilterType arg1 = (Base.Public.FilterWordManager.FilterType)LuaScriptMgr.GetNetObject(L, 2, typeof(Base.Public.FilterWordManager.FilterType));
		string o = Base.Public.FilterWordManager.ContainWord(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FilterContent(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Base.Public.FilterWordManager.FilterType arg1 = (Base.Public.FilterWordManager.FilterType)LuaScriptMgr.GetNetObject(L, 2, typeof(Base.Public.FilterWordManager.FilterType));
		string o = Base.Public.FilterWordManager.FilterContent(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ContainsFilter(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Base.Public.FilterWordManager.FilterType arg1 = (Base.Public.FilterWordManager.FilterType)LuaScriptMgr.GetNetObject(L, 2, typeof(Base.Public.FilterWordManager.FilterType));
		bool o = Base.Public.FilterWordManager.ContainsFilter(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ContainsFilterCh(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// ContainsFilterCh takes only the text and has no filter-type argument.
		bool o = Base.Public.FilterWordManager.ContainsFilterCh(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
