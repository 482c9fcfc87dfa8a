/*
 * Lets Lua scripts use the shader manager in the same way as the resource wrapper. Register binds
 * the manager's callbacks and a read-only Instance field under its full type name. Each callback
 * takes self from slot 1 and a single argument from slot 2.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Game_ShaderManagerWrap
{
	static Type classType = typeof(Zero.ZeroEngine.Game.ShaderManager);

	/// <summary>
	/// The null setter makes Instance read-only from Lua.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("FindShader", FindShader),
			new LuaMethod("RefreshShaders", RefreshShaders),
			new LuaMethod("New", _CreateZero_ZeroEngine_Game_ShaderManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Game.ShaderManager", typeof(Zero.ZeroEngine.Game.ShaderManager), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// Always raises a Lua error, so Lua reaches the manager through Instance rather than
	/// constructing one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Game_ShaderManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Zero.ZeroEngine.Game.ShaderManager class does not have a constructor function");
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
		LuaScriptMgr.PushObject(L, Zero.ZeroEngine.Game.ShaderManager.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		Zero.ZeroEngine.Game.ShaderManager obj = (Zero.ZeroEngine.Game.ShaderManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Game.ShaderManager");
		// Slot 2 is read with GetUnityObject as an AssetBundle.
		UnityEngine.AssetBundle arg0 = (UnityEngine.AssetBundle)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.AssetBundle));
		obj.Init(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindShader(IntPtr L)
	{
		Zero.ZeroEngine.Game.ShaderManager obj = (Zero.ZeroEngine.Game.ShaderManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Game.ShaderManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Shader o = obj.FindShader(arg0);
		// The Shader found for the name is returned to Lua as one value.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshShaders(IntPtr L)
	{
		Zero.ZeroEngine.Game.ShaderManager obj = (Zero.ZeroEngine.Game.ShaderManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Game.ShaderManager");
		// Slot 2 is read as a GameObject; nothing is pushed back.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.RefreshShaders(arg0);
		return 0;
	}
}
