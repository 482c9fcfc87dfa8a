/*
 * Lets Lua scripts drive the resource manager. Register installs a table of C# callbacks and
 * read-only fields under the manager's full type name. Each callback reads its arguments off the
 * Lua stack, calls the matching manager method and pushes any result back. Overloaded methods pick
 * a C# overload either by stack size or by a CheckTypes test on the stack values. A Lua function
 * passed as a completion delegate is wrapped in a C# lambda that calls it back through the same
 * Lua state; any other value is read as an existing delegate object. Each callback returns the
 * number of values it left on the stack.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Base_ResManagerWrap
{
	/// <summary>
	/// Type object handed back by GetClassType, computed once when this wrapper class is first
	/// used.
	/// </summary>
	static Type classType = typeof(Zero.ZeroEngine.Base.ResManager);

	/// <summary>
	/// Every field entry passes null as its setter, so Instance, resVersion and resDepender can be
	/// read from Lua but not assigned.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetBasePath", SetBasePath),
			new LuaMethod("SimLoadRes", SimLoadRes),
			new LuaMethod("SimLoadAB", SimLoadAB),
			new LuaMethod("SimLoadABNoCache", SimLoadABNoCache),
			new LuaMethod("SimLoadResSeq", SimLoadResSeq),
			new LuaMethod("SimLoadResCon", SimLoadResCon),
			new LuaMethod("PreLoadRes", PreLoadRes),
			new LuaMethod("LoadRes", LoadRes),
			new LuaMethod("CancelLoadRes", CancelLoadRes),
			new LuaMethod("Update", Update),
			new LuaMethod("Clearup", Clearup),
			new LuaMethod("LogPoolState", LogPoolState),
			new LuaMethod("DelRes", DelRes),
			new LuaMethod("GetRes", GetRes),
			new LuaMethod("New", _CreateZero_ZeroEngine_Base_ResManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
			new LuaField("resVersion", get_resVersion, null),
			new LuaField("resDepender", get_resDepender, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Base.ResManager", typeof(Zero.ZeroEngine.Base.ResManager), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// Bound as "New" but always raises a Lua error, so Lua cannot construct a manager; the
	/// Instance field is the exposed way to reach one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Base_ResManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Zero.ZeroEngine.Base.ResManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Zero.ZeroEngine.Base.ResManager.Instance);
		return 1;
	}

	/// <summary>
	/// Stack slot 1 is the object being indexed. When it does not resolve to a manager, the error
	/// text tells a Lua table apart from any other value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resVersion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.ZeroEngine.Base.ResManager v = (Zero.ZeroEngine.Base.ResManager)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name resVersion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index resVersion on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, v.resVersion);
		return 1;
	}

	/// <summary>
	/// Same lookup and error pattern as get_resVersion.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resDepender(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.ZeroEngine.Base.ResManager v = (Zero.ZeroEngine.Base.ResManager)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name resDepender");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index resDepender on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, v.resDepender);
		return 1;
	}

	/// <summary>
	/// Slot 1 is self and slot 2 the path string. Nothing is pushed, so the callback returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBasePath(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetBasePath(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimLoadRes(IntPtr L)
	{
		// The overload is picked by stack size, counting self. For example, mgr:SimLoadRes("a", f)
		// gives 3 and uses the one-parameter callback form, while mgr:SimLoadRes("a", f, x) gives
		// 4 and uses the form carrying an extra value. Any other count raises an error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 3)
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			Zero.ZeroEngine.Base.ResManager.SimLoadFinished arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			// A non-function in slot 3 is read as an already-built delegate object instead of
			// being wrapped.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 arg1 = (Zero.ZeroEngine.Base.ResManager.SimLoadFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResManager.SimLoadFinished));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				// The lambda keeps func and L, so the Lua function can still be called whenever
				// the manager invokes the delegate. BeginPCall records the stack top, the single
				// argument is pushed, PCall runs the function with 1 argument, and EndPCall
				// restores the stack to that top.
				arg1 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			// The Coroutine returned by the manager is handed to Lua as the single result.
			UnityEngine.Coroutine o = obj.SimLoadRes(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 4)
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			Zero.ZeroEngine.Base.ResManager.SimLoadWithParamFinished arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 arg1 = (Zero.ZeroEngine.Base.ResManager.SimLoadWithParamFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResManager.SimLoadWithParamFinished));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				arg1 = (param0, param1) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					// The second callback parameter is typed object, so it goes through
					// PushVarObject rather than a typed Push.
					LuaScriptMgr.PushVarObject(L, param1);
					func.PCall(top, 2);
					func.EndPCall(top);
				};
			}

			// Slot 4 may hold any Lua value; GetVarObject converts it to an object for the
			// overload that takes it.
			object arg2 = LuaScriptMgr.GetVarObject(L, 4);
			UnityEngine.Coroutine o = obj.SimLoadRes(arg0, arg1, arg2);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.ResManager.SimLoadRes");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimLoadAB(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Both branches need 3 values, so CheckTypes on slots 1 to 3 decides between them. The
		// SimABLoadFinished test runs first, so a slot-3 value accepted by both checks goes to
		// that overload. Unlike SimLoadRes, this method reads the string with GetString and a
		// non-function callback with GetLuaObject.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Zero.ZeroEngine.Base.ResManager), typeof(string), typeof(Zero.ZeroEngine.Base.ResManager.SimABLoadFinished)))
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			Zero.ZeroEngine.Base.ResManager.SimABLoadFinished arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (Zero.ZeroEngine.Base.ResManager.SimABLoadFinished)LuaScriptMgr.GetLuaObject(L, 3);
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				arg1 = (param0, param1) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					// The cast to UnityEngine.Object selects the Push overload for Unity objects.
					LuaScriptMgr.Push(L, (UnityEngine.Object)param1);
					func.PCall(top, 2);
					func.EndPCall(top);
				};
			}

			UnityEngine.Coroutine o = obj.SimLoadAB(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Zero.ZeroEngine.Base.ResManager), typeof(string), typeof(Zero.ZeroEngine.Base.ResManager.SimLoadFinished)))
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			Zero.ZeroEngine.Base.ResManager.SimLoadFinished arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (Zero.ZeroEngine.Base.ResManager.SimLoadFinished)LuaScriptMgr.GetLuaObject(L, 3);
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				arg1 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			UnityEngine.Coroutine o = obj.SimLoadAB(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			// Raised when the count is not 3 or neither type check matches.
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.ResManager.SimLoadAB");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimLoadABNoCache(IntPtr L)
	{
		// There is no count check here: self, the string and the callback are read from fixed
		// slots, and the callback is wrapped as in the three-value SimLoadRes branch.
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		Zero.ZeroEngine.Base.ResManager.SimLoadFinished arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (Zero.ZeroEngine.Base.ResManager.SimLoadFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResManager.SimLoadFinished));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		UnityEngine.Coroutine o = obj.SimLoadABNoCache(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimLoadResSeq(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		// Slot 2 is a Lua array converted to string[]. The completion callback receives one array,
		// which PushArray sends back to Lua.
		string[] arg0 = LuaScriptMgr.GetArrayString(L, 2);
		Zero.ZeroEngine.Base.ResManager.SimMultiLoadFinished arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (Zero.ZeroEngine.Base.ResManager.SimMultiLoadFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResManager.SimMultiLoadFinished));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushArray(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// Nothing is pushed after starting the load, so the Lua caller gets no return value.
		obj.SimLoadResSeq(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimLoadResCon(IntPtr L)
	{
		// Argument handling is identical to SimLoadResSeq; only the manager method called differs.
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		string[] arg0 = LuaScriptMgr.GetArrayString(L, 2);
		Zero.ZeroEngine.Base.ResManager.SimMultiLoadFinished arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (Zero.ZeroEngine.Base.ResManager.SimMultiLoadFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResManager.SimMultiLoadFinished));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushArray(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.SimLoadResCon(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreLoadRes(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The manager's int result is returned to Lua as one number.
		int o = obj.PreLoadRes(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadRes(IntPtr L)
	{
		// A count of 2 (self plus a LoadParam object) selects the one-parameter overload. A count
		// of 5 (self, path, callback, extra value, priority) selects the long form, as in
		// mgr:LoadRes("a", f, nil, prio). Counts of 3 or 4 raise an error, so every argument of
		// the long form must be supplied.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			Zero.ZeroEngine.Base.LoadParam arg0 = (Zero.ZeroEngine.Base.LoadParam)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Base.LoadParam));
			int o = obj.LoadRes(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 5)
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			Zero.ZeroEngine.Base.ResManager.LoadFinished arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 arg1 = (Zero.ZeroEngine.Base.ResManager.LoadFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResManager.LoadFinished));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				arg1 = (param0) =>
				{
					int top = func.BeginPCall();
					// The finished value is pushed with PushObject as an object reference.
					LuaScriptMgr.PushObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			object arg2 = LuaScriptMgr.GetVarObject(L, 4);
			// The priority in slot 5 is read with GetNetObject and cast to LoadPriority.
			Zero.ZeroEngine.Base.LoadPriority arg3 = (Zero.ZeroEngine.Base.LoadPriority)LuaScriptMgr.GetNetObject(L, 5, typeof(Zero.ZeroEngine.Base.LoadPriority));
			int o = obj.LoadRes(arg0, arg1, arg2, arg3);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.ResManager.LoadRes");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CancelLoadRes(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The callback is built the same way as in LoadRes. A Lua function passed here is wrapped
		// in a new lambda, not in the delegate created by an earlier LoadRes call.
		Zero.ZeroEngine.Base.ResManager.LoadFinished arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (Zero.ZeroEngine.Base.ResManager.LoadFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResManager.LoadFinished));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		int o = obj.CancelLoadRes(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		// Takes only self and returns no values; Clearup below has the same shape.
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		obj.Update();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clearup(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		obj.Clearup();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogPoolState(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		// The manager's state text is pushed as a Lua string.
		string o = obj.LogPoolState();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DelRes(IntPtr L)
	{
		// Both overloads take two values, so CheckTypes decides. A ResItem in slot 2 is tested
		// before a string, and any other value raises an error. Either branch pushes the int
		// result.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Zero.ZeroEngine.Base.ResManager), typeof(Zero.ZeroEngine.Base.ResItem)))
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			Zero.ZeroEngine.Base.ResItem arg0 = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetLuaObject(L, 2);
			int o = obj.DelRes(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Zero.ZeroEngine.Base.ResManager), typeof(string)))
		{
			Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			int o = obj.DelRes(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.ResManager.DelRes");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRes(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResManager obj = (Zero.ZeroEngine.Base.ResManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The ResItem found for the name is pushed with PushObject as the single result.
		Zero.ZeroEngine.Base.ResItem o = obj.GetRes(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
}
