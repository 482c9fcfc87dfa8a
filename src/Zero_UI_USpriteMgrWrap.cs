/*
 * Exposes Zero.UI.USpriteMgr to Lua under the name Zero.UI.USpriteMgr. Register builds a table of
 * method callbacks and a table of field getters, then hands both to LuaScriptMgr.RegisterLib, so
 * it must run on a Lua state before scripts use these names. Each callback reads its arguments off
 * the Lua stack by position, calls the matching USpriteMgr member, pushes any result and returns
 * how many values it pushed. Instance methods expect the manager itself at stack slot 1, so Lua
 * calls them with colon syntax, e.g. mgr:GetSprite(a, b), where a and b land in slots 2 and 3.
 */
using System;
using LuaInterface;

public class Zero_UI_USpriteMgrWrap
{
	public static void Register(IntPtr L)
	{
		// Maps each name Lua will see to its callback. "New" routes to the constructor wrapper,
		// and "GetClassType" routes to the Type getter.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("PreloadAtlas", PreloadAtlas),
			new LuaMethod("GetPreloadSprite", GetPreloadSprite),
			new LuaMethod("SetImgSpriteAsync", SetImgSpriteAsync),
			new LuaMethod("GetMat", GetMat),
			new LuaMethod("GetSprite", GetSprite),
			new LuaMethod("SetImageSprite", SetImageSprite),
			new LuaMethod("Destroy", Destroy),
			new LuaMethod("New", _CreateZero_UI_USpriteMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Every field gets a getter and a null setter, so Lua can read these values but no setter
		// is registered for them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("AtlasPrePath", get_AtlasPrePath, null),
			new LuaField("CommonAtlas", get_CommonAtlas, null),
			new LuaField("CommonNewAtlas", get_CommonNewAtlas, null),
			new LuaField("RankIconAtlas", get_RankIconAtlas, null),
			new LuaField("GradeIconAtlas", get_GradeIconAtlas, null),
			new LuaField("MallIconAtlas", get_MallIconAtlas, null),
			new LuaField("HeadIconAtlas", get_HeadIconAtlas, null),
			new LuaField("NumbersAtlas", get_NumbersAtlas, null),
			new LuaField("GoalAtlas", get_GoalAtlas, null),
			new LuaField("ItemAtlas", get_ItemAtlas, null),
			new LuaField("BubbleIconAtlas", get_BubbleIconAtlas, null),
			new LuaField("BattleTeamAtlas", get_BattleTeamAtlas, null),
			new LuaField("ChestAtlas", get_ChestAtlas, null),
			new LuaField("MaterialAtlas", get_MaterialAtlas, null),
			new LuaField("ProductAtlas", get_ProductAtlas, null),
			new LuaField("ElementFoodAtlas", get_ElementFoodAtlas, null),
			new LuaField("Instance", get_Instance, null),
		};

		// typeof(object) is passed as the base type here, whereas the ApmLogger wrapper passes
		// ApmBaseLogger.
		LuaScriptMgr.RegisterLib(L, "Zero.UI.USpriteMgr", typeof(Zero.UI.USpriteMgr), regs, fields, typeof(object));
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method as a C function, which
	/// ahead-of-time compiled Mono builds need for callbacks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_UI_USpriteMgr(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds a manager. USpriteMgr.New(1) has one value on the
		// stack, so it falls through to luaL_error, which raises a Lua error instead of returning
		// normally.
		if (count == 0)
		{
			Zero.UI.USpriteMgr obj = new Zero.UI.USpriteMgr();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.UI.USpriteMgr.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// This is cached once for the class, and GetClassType pushes this same System.Type on every
	/// call.
	/// </summary>
	static Type classType = typeof(Zero.UI.USpriteMgr);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AtlasPrePath(IntPtr L)
	{
		// The static is read at call time, so Lua sees its current value rather than a copy taken
		// at registration.
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.AtlasPrePath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CommonAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.CommonAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CommonNewAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.CommonNewAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RankIconAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.RankIconAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GradeIconAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.GradeIconAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MallIconAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.MallIconAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HeadIconAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.HeadIconAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NumbersAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.NumbersAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GoalAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.GoalAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ItemAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.ItemAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BubbleIconAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.BubbleIconAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BattleTeamAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.BattleTeamAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChestAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.ChestAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MaterialAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.MaterialAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ProductAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.ProductAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ElementFoodAtlas(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.UI.USpriteMgr.ElementFoodAtlas);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// Instance is pushed with PushObject, as the constructor result is, so Lua gets an object
		// it can call the instance methods on.
		LuaScriptMgr.PushObject(L, Zero.UI.USpriteMgr.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreloadAtlas(IntPtr L)
	{
		Zero.UI.USpriteMgr obj = (Zero.UI.USpriteMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.USpriteMgr");
		Action<System.Boolean> arg0 = null;
		// The second argument may be a Lua function or an existing .NET delegate, and the two
		// cases are converted differently.
		LuaTypes funcType = LuaDLL.lua_type(L, 2);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			// Any non-function value is handed to GetNetObject to be converted to an Action<bool>.
			arg0 = (Action<System.Boolean>)LuaScriptMgr.GetNetObject(L, 2, typeof(Action<System.Boolean>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// A Lua function is wrapped in a C# closure that keeps func and this L, so
			// PreloadAtlas can call back into Lua later with a bool.
			arg0 = (param0) =>
			{
				// BeginPCall returns the stack top. The bool is pushed, PCall runs the function
				// with one argument, and EndPCall uses the same top to clean up the stack.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// Nothing is pushed back, so the Lua call returns no values, and the outcome reaches Lua
		// through the callback's bool.
		obj.PreloadAtlas(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPreloadSprite(IntPtr L)
	{
		Zero.UI.USpriteMgr obj = (Zero.UI.USpriteMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.USpriteMgr");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Sprite o = obj.GetPreloadSprite(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetImgSpriteAsync(IntPtr L)
	{
		Zero.UI.USpriteMgr obj = (Zero.UI.USpriteMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.USpriteMgr");
		// The image is expected at slot 2, right after self, and is converted as a Unity object of
		// type Image. It is followed by four strings in slots 3 to 6 and a bool in slot 7.
		UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.UI.Image));
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		System.String arg2 = LuaScriptMgr.GetLuaString(L, 4);
		System.String arg3 = LuaScriptMgr.GetLuaString(L, 5);
		System.String arg4 = LuaScriptMgr.GetLuaString(L, 6);
		System.Boolean arg5 = LuaScriptMgr.GetBoolean(L, 7);
		obj.SetImgSpriteAsync(arg0,arg1,arg2,arg3,arg4,arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMat(IntPtr L)
	{
		Zero.UI.USpriteMgr obj = (Zero.UI.USpriteMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.USpriteMgr");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Material o = obj.GetMat(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSprite(IntPtr L)
	{
		Zero.UI.USpriteMgr obj = (Zero.UI.USpriteMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.USpriteMgr");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Sprite o = obj.GetSprite(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetImageSprite(IntPtr L)
	{
		Zero.UI.USpriteMgr obj = (Zero.UI.USpriteMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.USpriteMgr");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// The argument order differs from SetImgSpriteAsync: here two strings come first and the
		// Image sits in slot 4.
		UnityEngine.UI.Image arg2 = (UnityEngine.UI.Image)LuaScriptMgr.GetUnityObject(L, 4, typeof(UnityEngine.UI.Image));
		System.String arg3 = LuaScriptMgr.GetLuaString(L, 5);
		System.String arg4 = LuaScriptMgr.GetLuaString(L, 6);
		obj.SetImageSprite(arg0,arg1,arg2,arg3,arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		Zero.UI.USpriteMgr obj = (Zero.UI.USpriteMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.USpriteMgr");
		// Destroy is forwarded with no arguments beyond self, and returning 0 gives Lua no result.
		obj.Destroy();
		return 0;
	}
}
