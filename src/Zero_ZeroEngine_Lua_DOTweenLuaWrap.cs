/*
 * Exposes the static tween factories of Zero.ZeroEngine.Lua.DOTweenLua to Lua scripts through
 * LuaInterface. Register builds a table that maps Lua names to callbacks and passes it to
 * LuaScriptMgr.RegisterLib. Each callback reads its arguments from the Lua stack by position and
 * calls the matching DOTweenLua method. It pushes the TweenLua that method returns as its single
 * result. When a getter or setter argument is a Lua function, it is wrapped in a C# delegate that
 * calls back into Lua through the state pointer L captured from the original call.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Lua_DOTweenLuaWrap
{
	/// <summary>
	/// Must be called with a Lua state before scripts can reach the library name. The empty fields
	/// array means only methods are exposed, with no fields or properties.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry binds the name Lua scripts use to a static callback. "New" goes to the
		// constructor wrapper rather than a DOTweenLua method, and "GetClassType" goes to the type
		// accessor.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ToGetSet", ToGetSet),
			new LuaMethod("ToSet", ToSet),
			new LuaMethod("ToRectOffset", ToRectOffset),
			new LuaMethod("ToRect", ToRect),
			new LuaMethod("ToColor", ToColor),
			new LuaMethod("ToColor2", ToColor2),
			new LuaMethod("ToQuaternion", ToQuaternion),
			new LuaMethod("ToVector4", ToVector4),
			new LuaMethod("ToVector3", ToVector3),
			new LuaMethod("ToVector2", ToVector2),
			new LuaMethod("ToStr", ToStr),
			new LuaMethod("ToArray", ToArray),
			new LuaMethod("ToAxis", ToAxis),
			new LuaMethod("New", _CreateZero_ZeroEngine_Lua_DOTweenLua),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		// Besides the wrapped type, typeof(DG.Tweening.DOTween) is passed as the final argument of
		// the registration.
		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Lua.DOTweenLua", typeof(Zero.ZeroEngine.Lua.DOTweenLua), regs, fields, typeof(DG.Tweening.DOTween));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Lua_DOTweenLua(IntPtr L)
	{
		// lua_gettop equals the number of arguments the Lua caller passed, because a C function
		// sees only its own arguments on the stack.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Zero.ZeroEngine.Lua.DOTweenLua obj = new Zero.ZeroEngine.Lua.DOTweenLua();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error through the C API and does not return normally. The
			// return 0 that follows exists so every code path returns a value.
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Lua.DOTweenLua.New");
		}

		return 0;
	}

	/// <summary>
	/// Computed once for the class and reused by every GetClassType call.
	/// </summary>
	static Type classType = typeof(Zero.ZeroEngine.Lua.DOTweenLua);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToGetSet(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetter arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		// A non-function value is treated as an already-wrapped .NET delegate and fetched from the
		// object registry, so its type must be DOGetter.
		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetter)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetter));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			// Each time the getter is invoked it calls the Lua function with no arguments. It
			// casts the function's first result to double, so that function must return a number
			// first or the cast throws.
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (double)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetter arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetter)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetter));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			// Each setter call pushes its value and runs the Lua function in protected mode,
			// discarding any Lua results.
			arg1 = (double param0) =>
			{
			// BeginPCall records the stack top and pushes the function. The value must be pushed
			// after that so it sits above the function as its one argument, matching the count 1
			// given to PCall. EndPCall then restores the stack to the recorded top.
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		// Positions 3 and 4 are read as Lua numbers.
		double arg2 = (double)LuaScriptMgr.GetNumber(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		// The TweenLua result is pushed as a .NET object, and returning 1 tells Lua that exactly
		// one value was left on the stack.
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToGetSet(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToSet(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOSetter arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetter)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetter));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = (double param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		double arg1 = (double)LuaScriptMgr.GetNumber(L, 2);
		double arg2 = (double)LuaScriptMgr.GetNumber(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToSet(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToRectOffset(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterRectOffset arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterRectOffset)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterRectOffset));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.RectOffset)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterRectOffset arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterRectOffset)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterRectOffset));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.RectOffset param0) =>
			{
			// RectOffset is a class, so the setter pushes it with PushObject as a reference.
			// ToRect below pushes its struct with PushValue.
			int funcTop = func.BeginPCall();LuaScriptMgr.PushObject(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		UnityEngine.RectOffset arg2 = (UnityEngine.RectOffset)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.RectOffset));
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToRectOffset(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToRect(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterRect arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterRect)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterRect));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Rect)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterRect arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterRect)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterRect));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Rect param0) =>
			{
			// Rect is a struct, so PushValue is used here instead of PushObject.
			int funcTop = func.BeginPCall();LuaScriptMgr.PushValue(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		UnityEngine.Rect arg2 = (UnityEngine.Rect)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.Rect));
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToRect(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToColor(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterColor arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterColor)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterColor));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Color)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterColor arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterColor)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterColor));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Color param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		// GetColor converts the Lua value at position 3 into a Color struct.
		UnityEngine.Color arg2 = LuaScriptMgr.GetColor(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToColor(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToColor2(IntPtr L)
	{
		UnityEngine.UI.Graphic arg0 = (UnityEngine.UI.Graphic)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.UI.Graphic));
		UnityEngine.Color arg1 = LuaScriptMgr.GetColor(L, 2);
		double arg2 = (double)LuaScriptMgr.GetNumber(L, 3);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToColor2(arg0, arg1, arg2);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToQuaternion(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterQuaternion arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterQuaternion)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterQuaternion));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Quaternion)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterQuaternion arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterQuaternion)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterQuaternion));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Quaternion param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToQuaternion(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToVector4(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector4 arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector4)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector4));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Vector4)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector4 arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector4)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector4));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Vector4 param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		UnityEngine.Vector4 arg2 = LuaScriptMgr.GetVector4(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToVector4(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToVector3(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3 arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Vector3)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3 arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Vector3 param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToVector3(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToVector2(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector2 arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector2)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector2));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Vector2)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector2 arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector2)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector2));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Vector2 param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		UnityEngine.Vector2 arg2 = LuaScriptMgr.GetVector2(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToVector2(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToStr(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterStr arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterStr)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterStr));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (string)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterStr arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterStr)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterStr));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (string param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		// GetLuaString reads position 3 as a Lua string.
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToStr(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToArray(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3 arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Vector3)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3 arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Vector3 param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		// Position 3 is converted to a Vector3 array and position 4 to a double array. This
		// wrapper does not compare their lengths before calling ToArray.
		UnityEngine.Vector3[] arg2 = LuaScriptMgr.GetArrayObject<UnityEngine.Vector3>(L, 3);
		double[] arg3 = LuaScriptMgr.GetArrayNumber<double>(L, 4);
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToArray(arg0, arg1, arg2, arg3);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToAxis(IntPtr L)
	{
		Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3 arg0 = null;
		var luatype1 = LuaDLL.lua_type(L, 1);

		if (luatype1 != LuaTypes.LUA_TFUNCTION)
		{
		arg0 = (Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOGetterVector3));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 1); 
			arg0 = () => 
			{
			object[] funcRet = func.Call();
			return (UnityEngine.Vector3)funcRet[0];
			}
			;
		}

		Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3 arg1 = null;
		var luatype2 = LuaDLL.lua_type(L, 2);

		if (luatype2 != LuaTypes.LUA_TFUNCTION)
		{
		arg1 = (Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Lua.DOTweenLua.DOSetterVector3));
		}
		else {
			var func = LuaScriptMgr.GetLuaFunction(L, 2); 
			arg1 = (UnityEngine.Vector3 param0) =>
			{
			int funcTop = func.BeginPCall();LuaScriptMgr.Push(L, param0);func.PCall(funcTop, 1);func.EndPCall(funcTop);
			}
			;
		}

		double arg2 = (double)LuaScriptMgr.GetNumber(L, 3);
		double arg3 = (double)LuaScriptMgr.GetNumber(L, 4);
		// The fifth argument is fetched as a .NET object and unboxed to the
		// DG.Tweening.AxisConstraint enum, so Lua must pass that enum value itself rather than a
		// plain number.
		DG.Tweening.AxisConstraint arg4 = (DG.Tweening.AxisConstraint)LuaScriptMgr.GetNetObject(L, 5, typeof(DG.Tweening.AxisConstraint));
		Zero.ZeroEngine.Lua.TweenLua o = Zero.ZeroEngine.Lua.DOTweenLua.ToAxis(arg0, arg1, arg2, arg3, arg4);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
}
