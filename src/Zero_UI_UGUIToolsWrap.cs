/*
 * Exposes the static helper class Zero.UI.UGUITools to Lua scripts through LuaInterface. Register
 * builds a table of name-to-callback pairs and a table of three property accessors, then hands
 * both to LuaScriptMgr.RegisterLib. Each callback reads its arguments from the Lua stack by
 * position, converts them to the CLR types the matching UGUITools method takes, calls it, pushes
 * any result, and returns how many values it pushed. Overloaded methods pick a branch by argument
 * count and, where counts tie, by checking argument types. A call that matches no branch raises a
 * Lua error instead of returning a value.
 */
using System;
using LuaInterface;

public class Zero_UI_UGUIToolsWrap {
	public static void Register(IntPtr L) {
		// Each string is the key a Lua script indexes on the registered table. A wrapper method
		// below is reachable from Lua only if it appears here. "New" is bound to a callback that
		// always raises an error, and GetClassType hands back the wrapped Type.
		LuaMethod[] regs = new LuaMethod[] {
			new LuaMethod("PlaySound", PlaySound),
			new LuaMethod("GetActive", GetActive),
			new LuaMethod("GetTypeName", GetTypeName),
			new LuaMethod("AddChild", AddChild),
			new LuaMethod("SimpleClone", SimpleClone),
			new LuaMethod("SetChildLayer", SetChildLayer),
			new LuaMethod("AddSprite", AddSprite),
			new LuaMethod("GetRoot", GetRoot),
			new LuaMethod("AddMissingComponent", AddMissingComponent),
			new LuaMethod("GetTypeByFirstpass", GetTypeByFirstpass),
			new LuaMethod("Destroy", Destroy),
			new LuaMethod("DestroyImmediate", DestroyImmediate),
			new LuaMethod("SetRectTransSize", SetRectTransSize),
			new LuaMethod("GetDayOfWeek", GetDayOfWeek),
			new LuaMethod("IsChild", IsChild),
			new LuaMethod("SetLayer", SetLayer),
			new LuaMethod("SetLayerWithIgnore", SetLayerWithIgnore),
			new LuaMethod("Round", Round),
			new LuaMethod("Save", Save),
			new LuaMethod("Load", Load),
			new LuaMethod("ApplyPMA", ApplyPMA),
			new LuaMethod("GetChildByName", GetChildByName),
			new LuaMethod("GetInactiveChild", GetInactiveChild),
			new LuaMethod("GetComponent", GetComponent),
			new LuaMethod("GetFuncName", GetFuncName),
			new LuaMethod("FindInChild", FindInChild),
			new LuaMethod("UpdateVerticalLayeroutGroup", UpdateVerticalLayeroutGroup),
			new LuaMethod("FindChild", FindChild),
			new LuaMethod("To", To),
			new LuaMethod("New", _CreateZero_UI_UGUITools),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a getter with a setter. fileAccess has a null setter, so Lua can read
		// it but has no setter to assign it.
		LuaField[] fields = new LuaField[] {
			new LuaField("soundVolume", get_soundVolume, set_soundVolume),
			new LuaField("fileAccess", get_fileAccess, null),
			new LuaField("clipboard", get_clipboard, set_clipboard),
		};

		// The Lua-visible name, the CLR Type and both tables are registered in one call, so the
		// names above must match what scripts use exactly.
		LuaScriptMgr.RegisterLib(L, "Zero.UI.UGUITools", typeof(Zero.UI.UGUITools), regs, fields, null);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateZero_UI_UGUITools(IntPtr L) {
		LuaDLL.luaL_error(L, "Zero.UI.UGUITools class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Caching the Type lets GetClassType push the same object on every call without evaluating
	/// typeof again.
	/// </summary>
	static Type classType = typeof(Zero.UI.UGUITools);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_soundVolume(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.UI.UGUITools.soundVolume);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fileAccess(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.UI.UGUITools.fileAccess);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_clipboard(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.UI.UGUITools.clipboard);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_soundVolume(IntPtr L) {
		Zero.UI.UGUITools.soundVolume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_clipboard(IntPtr L) {
		Zero.UI.UGUITools.clipboard = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlaySound(IntPtr L) {
		// The count of arguments chooses the overload: 1, 2 or 3 map to the clip alone, the clip
		// plus one number, or the clip plus two numbers. Any other count, 0 or 4 for example,
		// falls through to the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1) {
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.AudioClip));
			UnityEngine.AudioSource o = Zero.UI.UGUITools.PlaySound(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2) {
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.AudioClip));
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
			UnityEngine.AudioSource o = Zero.UI.UGUITools.PlaySound(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3) {
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.AudioClip));
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
			UnityEngine.AudioSource o = Zero.UI.UGUITools.PlaySound(arg0, arg1, arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}

		// Only reached when no branch matched.
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.UI.UGUITools.PlaySound");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetActive(IntPtr L) {
		// GetUnityObject checks that slot 1 holds a Behaviour before the cast. The bool result is
		// pushed as a Lua boolean.
		UnityEngine.Behaviour arg0 = (UnityEngine.Behaviour)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Behaviour));
		bool o = Zero.UI.UGUITools.GetActive(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTypeName(IntPtr L) {
		UnityEngine.Object arg0 = LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Object));
		string o = Zero.UI.UGUITools.GetTypeName(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddChild(IntPtr L) {
		// A single argument goes straight to the one-parameter overload. With two arguments,
		// CheckTypes tests the types starting at slot 1, so AddChild(parent, child) takes the
		// GameObject branch and AddChild(parent, true) fails that test and takes the bool branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1) {
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject o = Zero.UI.UGUITools.AddChild(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UnityEngine.GameObject))) {
			// The types were already checked by CheckTypes, so the raw GetLuaObject lookup is cast
			// directly.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 2);
			UnityEngine.GameObject o = Zero.UI.UGUITools.AddChild(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(bool))) {
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			// Slot 2 already passed the bool type check, so lua_toboolean returns the value as
			// given.
			bool arg1 = LuaDLL.lua_toboolean(L, 2);
			UnityEngine.GameObject o = Zero.UI.UGUITools.AddChild(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}

		// Reached for zero arguments, more than two, or a second argument that is neither a
		// GameObject nor a boolean.
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.UI.UGUITools.AddChild");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SimpleClone(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject o = Zero.UI.UGUITools.SimpleClone(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetChildLayer(IntPtr L) {
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		// Casting the Lua double to int truncates toward zero, so 5.9 becomes layer 5.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		Zero.UI.UGUITools.SetChildLayer(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddSprite(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		UnityEngine.Sprite arg1 = (UnityEngine.Sprite)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Sprite));
		UnityEngine.Material arg2 = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Material));
		UnityEngine.UI.Image o = Zero.UI.UGUITools.AddSprite(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRoot(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject o = Zero.UI.UGUITools.GetRoot(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddMissingComponent(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// The component is named by a string, not a Type, and the resulting Component is pushed
		// back to Lua.
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Component o = Zero.UI.UGUITools.AddMissingComponent(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTypeByFirstpass(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The resolved Type is pushed back as an object Lua can pass to other CLR calls.
		Type o = Zero.UI.UGUITools.GetTypeByFirstpass(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L) {
		UnityEngine.Object arg0 = LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Object));
		Zero.UI.UGUITools.Destroy(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DestroyImmediate(IntPtr L) {
		UnityEngine.Object arg0 = LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Object));
		Zero.UI.UGUITools.DestroyImmediate(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRectTransSize(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// Both sizes are truncated to int: 120.7 and 40.2 become 120 and 40.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		Zero.UI.UGUITools.SetRectTransSize(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDayOfWeek(IntPtr L) {
		// No stack slots are read, so any arguments Lua passes are ignored.
		int o = Zero.UI.UGUITools.GetDayOfWeek();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsChild(IntPtr L) {
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		bool o = Zero.UI.UGUITools.IsChild(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLayer(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// The layer number is truncated to int in the same way as in SetChildLayer.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		Zero.UI.UGUITools.SetLayer(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLayerWithIgnore(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Both numbers are truncated to int before the call.
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		Zero.UI.UGUITools.SetLayerWithIgnore(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Round(IntPtr L) {
		// GetVector3 converts the Lua-side vector at slot 1 into a UnityEngine.Vector3 value, and
		// the result is pushed back as a vector.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 o = Zero.UI.UGUITools.Round(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Save(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The path is a string at slot 1. GetArrayNumber<byte> converts the array at slot 2 to
		// byte[] before the write, and the bool result tells Lua whether Save reported success.
		byte[] arg1 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		bool o = Zero.UI.UGUITools.Save(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Load(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		byte[] o = Zero.UI.UGUITools.Load(arg0);
		// PushArray sends the returned bytes back to Lua as an array object.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ApplyPMA(IntPtr L) {
		// The color at slot 1 is read, passed to ApplyPMA, and the returned color is pushed back.
		UnityEngine.Color arg0 = LuaScriptMgr.GetColor(L, 1);
		UnityEngine.Color o = Zero.UI.UGUITools.ApplyPMA(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetChildByName(IntPtr L) {
		// The name comes first and the GameObject second, the reverse of FindChild, so swapping
		// them in Lua fails the type check.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject o = Zero.UI.UGUITools.GetChildByName(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetInactiveChild(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		// Slot 3 must be a CLR List<Transform> object fetched with GetNetObject, not a plain Lua
		// table. The returned list goes back through PushObject as an object reference.
		System.Collections.Generic.List<UnityEngine.Transform> arg2 = (System.Collections.Generic.List<UnityEngine.Transform>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Transform>));
		System.Collections.Generic.List<UnityEngine.Transform> o = Zero.UI.UGUITools.GetInactiveChild(arg0, arg1, arg2);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetComponent(IntPtr L) {
		// The two strings come before the GameObject, in slots 1 and 2, with the GameObject at
		// slot 3.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		UnityEngine.Component o = Zero.UI.UGUITools.GetComponent(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetFuncName(IntPtr L) {
		// GetVarObject accepts a value of any type at slot 1, so no type check is made on the
		// first argument.
		object arg0 = LuaScriptMgr.GetVarObject(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string o = Zero.UI.UGUITools.GetFuncName(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindInChild(IntPtr L) {
		// The argument order is string, GameObject, string, and the result is typed as Component.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Component o = Zero.UI.UGUITools.FindInChild(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateVerticalLayeroutGroup(IntPtr L) {
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		Zero.UI.UGUITools.UpdateVerticalLayeroutGroup(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindChild(IntPtr L) {
		// The order here is GameObject then name, the reverse of GetChildByName.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject o = Zero.UI.UGUITools.FindChild(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int To(IntPtr L) {
		// Slots 1 and 2 each accept either a ready-made DOTween delegate object or a Lua function.
		// A Lua function is wrapped in a closure so the tween can call back into Lua.
		global::DG.Tweening.Core.DOGetter<System.Double> arg0 = null;
		LuaTypes funcType1 = LuaDLL.lua_type(L, 1);

		if (funcType1 != LuaTypes.LUA_TFUNCTION)  {
			 arg0 = (global::DG.Tweening.Core.DOGetter<System.Double>)LuaScriptMgr.GetNetObject(L, 1, typeof(global::DG.Tweening.Core.DOGetter<System.Double>));
		} else { 
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
			// The getter calls the Lua function with no arguments and unboxes its first return
			// value as a double, so the Lua function must return a number first.
			arg0 = () =>
			{
				 object[] ret= func.Call();
				 return (System.Double)ret[0];
			};
		}
		global::DG.Tweening.Core.DOSetter<System.Double> arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)  {
			 arg1 = (global::DG.Tweening.Core.DOSetter<System.Double>)LuaScriptMgr.GetNetObject(L, 2, typeof(global::DG.Tweening.Core.DOSetter<System.Double>));
		} else { 
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The setter records the stack top with BeginPCall, pushes the new value, runs a
			// protected call with one argument, and restores the stack with EndPCall so repeated
			// tween updates do not leave values behind.
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top,1);
				func.EndPCall(top);
				return;
			};
		}

		// The two numbers at slots 3 and 4 are passed to To as doubles without truncation. The
		// wrapper returns 0, so nothing from the To call is handed back to Lua.
		System.Double arg2 = (System.Double)LuaScriptMgr.GetNumber(L, 3);
		System.Double arg3 = (System.Double)LuaScriptMgr.GetNumber(L, 4);
		Zero.UI.UGUITools.To(arg0,arg1,arg2,arg3);
		return 0;
	}
}
