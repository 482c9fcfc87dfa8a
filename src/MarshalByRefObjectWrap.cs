/*
 * Exposes System.MarshalByRefObject to Lua: Register hands LuaScriptMgr.RegisterLib a table of
 * Lua-callable functions, an empty field list and object as base type. Each instance wrapper reads
 * its receiver from stack slot 1, calls the .NET method, pushes the result and returns 1, the
 * number of values Lua receives.
 */
using System;
using LuaInterface;

public class MarshalByRefObjectWrap
{
	public static void Register( System.IntPtr L )
	{
	     LuaMethod[] regs = new LuaMethod[]
	     {
	     	new LuaMethod("CreateObjRef", CreateObjRef),
	     	new LuaMethod("GetLifetimeService", GetLifetimeService),
	     	new LuaMethod("InitializeLifetimeService", InitializeLifetimeService),
	     	new LuaMethod("New", _CreateMarshalByRefObject),
	     	new LuaMethod("GetClassType", GetClassType),
	     };
	     LuaField[] fields = new LuaField[]
	     {
	     };
		
		LuaScriptMgr.RegisterLib(L, "System.MarshalByRefObject", typeof(System.MarshalByRefObject), regs, fields, typeof(object));
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMarshalByRefObject( IntPtr L )
	{
	    // MarshalByRefObject is abstract, so "New" reports a Lua error instead of building an
	    // instance.
	    LuaDLL.luaL_error(L, "MarshalByRefObject class does not have a constructor function");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType( IntPtr L )
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateObjRef(IntPtr L)
	{
		System.MarshalByRefObject obj = (System.MarshalByRefObject)LuaScriptMgr.GetNetObjectSelf(L, 1, "MarshalByRefObject");
		// Slot 2 must hold a Type, which selects the type the ObjRef describes.
		System.Type type = LuaScriptMgr.GetTypeObject(L, 2);
		System.Runtime.Remoting.ObjRef o = obj.CreateObjRef(type);
		LuaScriptMgr.PushObject(L,o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLifetimeService(IntPtr L)
	{
		System.MarshalByRefObject obj = (System.MarshalByRefObject)LuaScriptMgr.GetNetObjectSelf(L, 1, "MarshalByRefObject");
		object o = obj.GetLifetimeService();
		// PushVarObject is used because the result is typed only as object.
		LuaScriptMgr.PushVarObject(L,o);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitializeLifetimeService(IntPtr L)
	{
		System.MarshalByRefObject obj = (System.MarshalByRefObject)LuaScriptMgr.GetNetObjectSelf(L, 1, "MarshalByRefObject");
		object o = obj.InitializeLifetimeService();
		LuaScriptMgr.PushVarObject(L,o);
		return 1;
	}
	
    /// <summary>
    /// GetClassType pushes this to Lua.
    /// </summary>
    static Type classType = typeof(System.MarshalByRefObject);
}
