/*
 * Exposes Unity's static Profiler API to Lua scripts. Register builds one table that maps names to
 * callbacks for methods and another of getter/setter pairs for properties, then hands both to
 * LuaScriptMgr.RegisterLib under the Profiler's full type name. Each callback reads its arguments
 * from the Lua stack, forwards them to the Profiler, pushes any result and returns how many values
 * it pushed. Lua code can reach these names only after Register has run on that state.
 */
using System;
using LuaInterface;

public class UnityEngine_Profiling_ProfilerWrap
{
	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(UnityEngine.Profiling.Profiler);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("AddFramesFromFile", AddFramesFromFile),
			new LuaMethod("BeginSample", BeginSample),
			new LuaMethod("EndSample", EndSample),
			new LuaMethod("GetRuntimeMemorySize", GetRuntimeMemorySize),
			new LuaMethod("GetMonoHeapSize", GetMonoHeapSize),
			new LuaMethod("GetMonoUsedSize", GetMonoUsedSize),
			new LuaMethod("SetTempAllocatorRequestedSize", SetTempAllocatorRequestedSize),
			new LuaMethod("GetTempAllocatorSize", GetTempAllocatorSize),
			new LuaMethod("GetTotalAllocatedMemory", GetTotalAllocatedMemory),
			new LuaMethod("GetTotalUnusedReservedMemory", GetTotalUnusedReservedMemory),
			new LuaMethod("GetTotalReservedMemory", GetTotalReservedMemory),
			new LuaMethod("New", _CreateUnityEngine_Profiling_Profiler),
			new LuaMethod("GetClassType", GetClassType),
		};

		// A null setter makes that property read-only from Lua, so assigning to supported or
		// usedHeapSize has no setter to call.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("supported", get_supported, null),
			new LuaField("logFile", get_logFile, set_logFile),
			new LuaField("enableBinaryLog", get_enableBinaryLog, set_enableBinaryLog),
			new LuaField("enabled", get_enabled, set_enabled),
			new LuaField("usedHeapSize", get_usedHeapSize, null),
		};

		LuaScriptMgr.RegisterLib(L, "UnityEngine.Profiling.Profiler", typeof(UnityEngine.Profiling.Profiler), methods, fields, typeof(System.Object));
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method, which matters on ahead-of-time
	/// compiled platforms; every callback below carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_Profiling_Profiler(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds an instance; any argument count above zero falls
		// through to the Lua error.
		if (count == 0)
		{
			UnityEngine.Profiling.Profiler obj = new UnityEngine.Profiling.Profiler();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		// luaL_error raises a Lua error and does not return normally, so the return below only
		// satisfies the int signature.
		LuaDLL.luaL_error(L, "invalid arguments to method: UnityEngine.Profiling.Profiler.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_supported(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.Profiling.Profiler.supported);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_logFile(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.Profiling.Profiler.logFile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enableBinaryLog(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.Profiling.Profiler.enableBinaryLog);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enabled(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.Profiling.Profiler.enabled);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_usedHeapSize(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.Profiling.Profiler.usedHeapSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_logFile(IntPtr L)
	{
		// The setter reads the assigned value from stack slot 3 rather than slot 1, so the slots
		// below it are left alone.
		UnityEngine.Profiling.Profiler.logFile = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enableBinaryLog(IntPtr L)
	{
		UnityEngine.Profiling.Profiler.enableBinaryLog = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enabled(IntPtr L)
	{
		UnityEngine.Profiling.Profiler.enabled = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddFramesFromFile(IntPtr L)
	{
		LuaScriptMgr.GetLuaString(L, 1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginSample(IntPtr L)
	{
		// The argument count chooses the overload: BeginSample("AI") gives 1 and takes the
		// name-only path, BeginSample("AI", obj) gives 2 and also passes the Unity object, and 0
		// or 3 arguments raise an error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
			UnityEngine.Profiling.Profiler.BeginSample(arg0);
			return 0;
		}
		else if (count == 2)
		{
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
			// The object is fetched as UnityEngine.Object and cast to that same type, so any Unity
			// object subclass can be passed.
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Object));
			UnityEngine.Profiling.Profiler.BeginSample(arg0, arg1);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: UnityEngine.Profiling.Profiler.BeginSample");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EndSample(IntPtr L)
	{
		// Takes no arguments and pushes nothing, so it returns 0; Lua code pairs it with an
		// earlier BeginSample.
		UnityEngine.Profiling.Profiler.EndSample();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRuntimeMemorySize(IntPtr L)
	{
		// The object is read from slot 1, since this static call takes no receiver.
		UnityEngine.Object arg0 = (UnityEngine.Object)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Object));
		int o = UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(arg0);

		LuaScriptMgr.Push(L, o);
		// Returning 1 tells Lua that one value, the byte count just pushed, is the call's result.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMonoHeapSize(IntPtr L)
	{
		uint o = UnityEngine.Profiling.Profiler.GetMonoHeapSize();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMonoUsedSize(IntPtr L)
	{
		uint o = UnityEngine.Profiling.Profiler.GetMonoUsedSize();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTempAllocatorRequestedSize(IntPtr L)
	{
		// Lua numbers arrive as doubles, so the cast to uint drops any fraction, for example
		// 1048576.7 becomes 1048576.
		uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 1);
		bool o = UnityEngine.Profiling.Profiler.SetTempAllocatorRequestedSize(arg0);
		// The bool result from the Profiler is pushed back so Lua code can check it.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTempAllocatorSize(IntPtr L)
	{
		uint o = UnityEngine.Profiling.Profiler.GetTempAllocatorSize();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTotalAllocatedMemory(IntPtr L)
	{
		// Like the other memory queries here, it takes no arguments, reads a uint from the
		// Profiler and pushes it as the single return value.
		uint o = UnityEngine.Profiling.Profiler.GetTotalAllocatedMemory();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTotalUnusedReservedMemory(IntPtr L)
	{
		uint o = UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemory();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTotalReservedMemory(IntPtr L)
	{
		uint o = UnityEngine.Profiling.Profiler.GetTotalReservedMemory();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
