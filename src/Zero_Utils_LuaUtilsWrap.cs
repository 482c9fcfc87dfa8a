/*
 * Exposes the members of Zero.Utils.LuaUtils to Lua scripts through the LuaInterface binding
 * layer. Register builds a table of script-visible names mapped to callbacks, plus a table of
 * field accessors, and passes both to LuaScriptMgr.RegisterLib under the name Zero.Utils.LuaUtils.
 * Each callback works the same way: it reads its arguments from fixed Lua stack slots, converts
 * them to .NET types, calls the matching LuaUtils member, pushes any results, and returns how many
 * values it pushed. Instance-method callbacks read the LuaUtils object from slot 1 and start their
 * arguments at slot 2, while static ones start at slot 1. Lua functions given as callback
 * arguments are wrapped in delegates that keep the Lua state pointer and call back into Lua later.
 */
using System;
using LuaInterface;

public class Zero_Utils_LuaUtilsWrap
{
	/// <summary>
	/// Registers the library on the given Lua state. Scripts see the strings in the arrays below,
	/// not the C# method names, so the Lua API can differ from the wrapper names, as with New
	/// mapping to _CreateZero_Utils_LuaUtils.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry pairs a script-visible name with its callback. Renaming a string here changes
		// the name scripts must use, even if the callback stays the same.
		LuaMethod[] regs = new LuaMethod[]
		{
		new LuaMethod("LogToAPM", LogToAPM),
		new LuaMethod("LoadImageByWWW", LoadImageByWWW),
		new LuaMethod("GetMd5ByUrl", GetMd5ByUrl),
		new LuaMethod("LoadImage", LoadImage),
		new LuaMethod("SavePng", SavePng),
		new LuaMethod("CaptureScreenshot", CaptureScreenshot),
		new LuaMethod("RenderQR", RenderQR),
		new LuaMethod("SaveQrCode", SaveQrCode),
		new LuaMethod("MergeTwoTexture", MergeTwoTexture),
		new LuaMethod("DeleteDirectory", DeleteDirectory),
		new LuaMethod("GetFiles", GetFiles),
		new LuaMethod("SetActive", SetActive),
		new LuaMethod("SetPos", SetPos),
		new LuaMethod("SetLocalPos", SetLocalPos),
		new LuaMethod("SetLocalRotation", SetLocalRotation),
		new LuaMethod("SetLocalScale", SetLocalScale),
		new LuaMethod("PasteTransformComponentValues", PasteTransformComponentValues),
		new LuaMethod("SetPos_RectTransform", SetPos_RectTransform),
		new LuaMethod("SetLocalPos_RectTransform", SetLocalPos_RectTransform),
		new LuaMethod("SetLocalRotation_RectTransform", SetLocalRotation_RectTransform),
		new LuaMethod("SetLocalScale_RectTransform", SetLocalScale_RectTransform),
		new LuaMethod("SetWidthHeight_RectTransform", SetWidthHeight_RectTransform),
		new LuaMethod("GetPos", GetPos),
		new LuaMethod("GetLocalPos", GetLocalPos),
		new LuaMethod("GetLocalScale", GetLocalScale),
		new LuaMethod("GetPos_RectTransform", GetPos_RectTransform),
		new LuaMethod("GetLocalPos_RectTransform", GetLocalPos_RectTransform),
		new LuaMethod("GetLocalScale_RectTransform", GetLocalScale_RectTransform),
		new LuaMethod("SetLayerRecursively", SetLayerRecursively),
		new LuaMethod("SetRenderersMat", SetRenderersMat),
		new LuaMethod("IsPlayerModelTag", IsPlayerModelTag),
		new LuaMethod("RegisterLuaStr", RegisterLuaStr),
		new LuaMethod("GetLuaStr", GetLuaStr),
		new LuaMethod("Profiler_BeginSample", Profiler_BeginSample),
		new LuaMethod("ResManager_LoadRes", ResManager_LoadRes),
		new LuaMethod("ResManager_CancelLoadRes", ResManager_CancelLoadRes),
		new LuaMethod("USpriteMgr_GetPreloadSprite", USpriteMgr_GetPreloadSprite),
		new LuaMethod("USpriteMgr_SetImgSpriteAsync", USpriteMgr_SetImgSpriteAsync),
		new LuaMethod("USpriteMgr_SetImgNativeSpriteAsync", USpriteMgr_SetImgNativeSpriteAsync),
		new LuaMethod("UIResMgr_GetUIGO", UIResMgr_GetUIGO),
		new LuaMethod("UIResMgr_GetUIGOAndUnload", UIResMgr_GetUIGOAndUnload),
		new LuaMethod("UIResMgr_CancelGetUIGO", UIResMgr_CancelGetUIGO),
		new LuaMethod("UIResMgr_ReleaseUIGO", UIResMgr_ReleaseUIGO),
		new LuaMethod("New", _CreateZero_Utils_LuaUtils),
		new LuaMethod("GetClassType", GetClassType),
		};

		// sdkChannel gets both a getter and a setter. instance gets null where a setter would go,
		// so this class supplies no write path for it.
		LuaField[] fields = new LuaField[]
		{
		new LuaField("sdkChannel", get_sdkChannel, set_sdkChannel),
		new LuaField("instance", get_instance, null),
		};

		// The last argument passes object as the base type of the registered library.
		LuaScriptMgr.RegisterLib(L, "Zero.Utils.LuaUtils", typeof(Zero.Utils.LuaUtils), regs, fields, typeof(object));
	}

	/// <summary>
	/// Handles New: it builds a LuaUtils with its parameterless constructor and pushes it as the
	/// single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Utils_LuaUtils(IntPtr L)
	{
		// lua_gettop returns the number of values on the stack, which here is the number of
		// arguments. New() gives 0 and takes the constructor path. New(x) gives 1 and reaches
		// luaL_error with the message below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Zero.Utils.LuaUtils obj = new Zero.Utils.LuaUtils();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Utils.LuaUtils.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// classType is a static field set when this wrapper type is initialized, so every call
		// pushes the same Type object.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sdkChannel(IntPtr L)
	{
		// Reads the static field directly, so no LuaUtils object is needed on the stack.
		LuaScriptMgr.Push(L, Zero.Utils.LuaUtils.sdkChannel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		// Uses PushObject rather than Push, so the static instance is handed to Lua as a general
		// object reference.
		LuaScriptMgr.PushObject(L, Zero.Utils.LuaUtils.instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sdkChannel(IntPtr L)
	{
		// Reads only slot 3 and ignores slots 1 and 2. The setter is therefore laid out for a call
		// that places the object and the field key first and the new value third. It returns 0
		// because an assignment yields no result.
		Zero.Utils.LuaUtils.sdkChannel = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogToAPM(IntPtr L)
	{
		// Slot 1 must hold the LuaUtils object, which a Lua colon call such as obj:LogToAPM(n, s)
		// supplies. The number follows in slot 2 and the string in slot 3.
		Zero.Utils.LuaUtils obj = (Zero.Utils.LuaUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.LuaUtils");
		// Lua numbers are doubles, and the cast truncates toward zero: 3.9 becomes 3 and -3.9
		// becomes -3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.LogToAPM(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadImageByWWW(IntPtr L)
	{
		// Instance call: the URL-like string is read from slot 2 and the RawImage from slot 3.
		Zero.Utils.LuaUtils obj = (Zero.Utils.LuaUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.LuaUtils");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.RawImage));
		// Pushes nothing, so the Lua call returns no values.
		obj.LoadImageByWWW(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMd5ByUrl(IntPtr L)
	{
		Zero.Utils.LuaUtils obj = (Zero.Utils.LuaUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.LuaUtils");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The return value of GetMd5ByUrl is pushed as one value, and the 1 returned tells Lua to
		// take it.
		var result = obj.GetMd5ByUrl(arg0);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadImage(IntPtr L)
	{
		// Same slot order as LoadImageByWWW, with the string in slot 2 and the RawImage in slot 3.
		// Unlike that callback, this one pushes a result.
		Zero.Utils.LuaUtils obj = (Zero.Utils.LuaUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.LuaUtils");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.RawImage));
		var result = obj.LoadImage(arg0, arg1);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SavePng(IntPtr L)
	{
		// The slots here are the reverse of LoadImage: the RawImage is in slot 2 and the string in
		// slot 3. Swapping them in Lua sends the wrong type to each slot.
		Zero.Utils.LuaUtils obj = (Zero.Utils.LuaUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.LuaUtils");
		UnityEngine.UI.RawImage arg0 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.SavePng(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CaptureScreenshot(IntPtr L)
	{
		// Same slot order as SavePng: RawImage first, then the string. This callback also pushes
		// the result of CaptureScreenshot.
		Zero.Utils.LuaUtils obj = (Zero.Utils.LuaUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.LuaUtils");
		UnityEngine.UI.RawImage arg0 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		var result = obj.CaptureScreenshot(arg0, arg1);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RenderQR(IntPtr L)
	{
		// Static member, so there is no self object and the GameObject is read from slot 1.
		// Calling it with a colon would put the library table in slot 1 and shift the GameObject
		// to slot 2.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		var result = Zero.Utils.LuaUtils.RenderQR(arg0);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveQrCode(IntPtr L)
	{
		// Static call: the GameObject is in slot 1 and the string in slot 2.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		Zero.Utils.LuaUtils.SaveQrCode(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MergeTwoTexture(IntPtr L)
	{
		// Both textures come first, in slots 1 and 2, and the string comes third. Their order is
		// passed through unchanged to MergeTwoTexture.
		UnityEngine.Texture arg0 = (UnityEngine.Texture)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Texture));
		UnityEngine.Texture arg1 = (UnityEngine.Texture)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Texture));
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		Zero.Utils.LuaUtils.MergeTwoTexture(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeleteDirectory(IntPtr L)
	{
		// The string path is in slot 1 and the boolean flag in slot 2. Both go straight to
		// DeleteDirectory.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		Zero.Utils.LuaUtils.DeleteDirectory(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFiles(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		var result = Zero.Utils.LuaUtils.GetFiles(arg0);
		// PushArray pushes the whole result array as one Lua value. That is why the callback
		// returns 1 however many entries the array holds.
		LuaScriptMgr.PushArray(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActive(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		Zero.Utils.LuaUtils.SetActive(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPos(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// Each double is cast to float, which keeps about seven significant digits. For example,
		// 16777217 arrives as 16777216.
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetPos(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalPos(IntPtr L)
	{
		// Same slot layout as SetPos: a GameObject, then three numbers in slots 2 to 4, each
		// narrowed to float.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetLocalPos(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalRotation(IntPtr L)
	{
		// The three numbers are passed in slot order, and SetLocalRotation decides how to
		// interpret them.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetLocalRotation(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalScale(IntPtr L)
	{
		// Same layout as the other GameObject setters: slots 2 to 4 become the three float
		// arguments.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetLocalScale(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PasteTransformComponentValues(IntPtr L)
	{
		// Reads two GameObjects and passes them in slot order, so swapping them in Lua swaps them
		// in the call.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		Zero.Utils.LuaUtils.PasteTransformComponentValues(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPos_RectTransform(IntPtr L)
	{
		// The RectTransform variants read a RectTransform, not a GameObject, from slot 1. The
		// float slots match the GameObject versions.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetPos_RectTransform(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalPos_RectTransform(IntPtr L)
	{
		// RectTransform in slot 1, then three numbers narrowed to float from slots 2 to 4.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetLocalPos_RectTransform(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalRotation_RectTransform(IntPtr L)
	{
		// Same layout as SetLocalPos_RectTransform, forwarded to the rotation setter.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetLocalRotation_RectTransform(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalScale_RectTransform(IntPtr L)
	{
		// Same layout again, forwarded to the scale setter.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		Zero.Utils.LuaUtils.SetLocalScale_RectTransform(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWidthHeight_RectTransform(IntPtr L)
	{
		// Reads only two numbers, from slots 2 and 3, where the other RectTransform setters read
		// three.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		Zero.Utils.LuaUtils.SetWidthHeight_RectTransform(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPos(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// The three out values are pushed in parameter order, and returning 3 hands all of them to
		// Lua, so a script writes local a, b, c = GetPos(go).
		float arg1;
		float arg2;
		float arg3;
		Zero.Utils.LuaUtils.GetPos(arg0, out arg1, out arg2, out arg3);
		LuaScriptMgr.Push(L, arg1);
		LuaScriptMgr.Push(L, arg2);
		LuaScriptMgr.Push(L, arg3);
		return 3;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalPos(IntPtr L)
	{
		// Same pattern as GetPos: three out floats become three Lua return values, in the same
		// order.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1;
		float arg2;
		float arg3;
		Zero.Utils.LuaUtils.GetLocalPos(arg0, out arg1, out arg2, out arg3);
		LuaScriptMgr.Push(L, arg1);
		LuaScriptMgr.Push(L, arg2);
		LuaScriptMgr.Push(L, arg3);
		return 3;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalScale(IntPtr L)
	{
		// Same three-value return pattern, filled by GetLocalScale.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1;
		float arg2;
		float arg3;
		Zero.Utils.LuaUtils.GetLocalScale(arg0, out arg1, out arg2, out arg3);
		LuaScriptMgr.Push(L, arg1);
		LuaScriptMgr.Push(L, arg2);
		LuaScriptMgr.Push(L, arg3);
		return 3;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPos_RectTransform(IntPtr L)
	{
		// Same three-value return pattern, but slot 1 must hold a RectTransform.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1;
		float arg2;
		float arg3;
		Zero.Utils.LuaUtils.GetPos_RectTransform(arg0, out arg1, out arg2, out arg3);
		LuaScriptMgr.Push(L, arg1);
		LuaScriptMgr.Push(L, arg2);
		LuaScriptMgr.Push(L, arg3);
		return 3;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalPos_RectTransform(IntPtr L)
	{
		// RectTransform version of GetLocalPos. It also returns three values.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1;
		float arg2;
		float arg3;
		Zero.Utils.LuaUtils.GetLocalPos_RectTransform(arg0, out arg1, out arg2, out arg3);
		LuaScriptMgr.Push(L, arg1);
		LuaScriptMgr.Push(L, arg2);
		LuaScriptMgr.Push(L, arg3);
		return 3;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalScale_RectTransform(IntPtr L)
	{
		// RectTransform version of GetLocalScale. It also returns three values.
		UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.RectTransform));
		float arg1;
		float arg2;
		float arg3;
		Zero.Utils.LuaUtils.GetLocalScale_RectTransform(arg0, out arg1, out arg2, out arg3);
		LuaScriptMgr.Push(L, arg1);
		LuaScriptMgr.Push(L, arg2);
		LuaScriptMgr.Push(L, arg3);
		return 3;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLayerRecursively(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// The layer number is truncated toward zero, so 8.6 becomes layer 8.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		Zero.Utils.LuaUtils.SetLayerRecursively(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRenderersMat(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// A Material is read from slot 2 and a string from slot 3. All three arguments go to
		// SetRenderersMat unchanged.
		UnityEngine.Material arg1 = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Material));
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		Zero.Utils.LuaUtils.SetRenderersMat(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPlayerModelTag(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// The result of IsPlayerModelTag is pushed as one value.
		var result = Zero.Utils.LuaUtils.IsPlayerModelTag(arg0);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterLuaStr(IntPtr L)
	{
		// Pairs with GetLuaStr, which reads the same integer key from slot 1. Both truncate the
		// number, so 5 and 5.5 both become key 5.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		Zero.Utils.LuaUtils.RegisterLuaStr(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLuaStr(IntPtr L)
	{
		// Looks up by the truncated integer key and pushes whatever GetLuaStr returns.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		var result = Zero.Utils.LuaUtils.GetLuaStr(arg0);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Profiler_BeginSample(IntPtr L)
	{
		// Takes only an integer from slot 1, which is truncated like the other integer arguments.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		Zero.Utils.LuaUtils.Profiler_BeginSample(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResManager_LoadRes(IntPtr L)
	{
		// Slot 2 may hold a Lua function or an existing LoadFinished delegate, and lua_type
		// decides which path builds arg1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		Zero.ZeroEngine.Base.ResManager.LoadFinished arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 // Any slot-2 value that is not a Lua function is fetched through GetNetObject and
			 // cast to the delegate type.
			 arg1 = (Zero.ZeroEngine.Base.ResManager.LoadFinished)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Base.ResManager.LoadFinished));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The closure keeps func and the state pointer L from this call and runs whenever the
			// loader invokes it. BeginPCall records the stack top, the parameter is pushed as the
			// only argument, PCall runs the function with 1 argument, and EndPCall(top) restores
			// the recorded top.
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// Slot 3 is read with GetVarObject, which passes the Lua value on as a plain object.
		object arg2 = LuaScriptMgr.GetVarObject(L, 3);
		// Slot 4 is fetched as a .NET object and cast to LoadPriority.
		Zero.ZeroEngine.Base.LoadPriority arg3 = (Zero.ZeroEngine.Base.LoadPriority)LuaScriptMgr.GetNetObject(L, 4, typeof(Zero.ZeroEngine.Base.LoadPriority));
		Zero.Utils.LuaUtils.ResManager_LoadRes(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResManager_CancelLoadRes(IntPtr L)
	{
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		// Builds its delegate the same way as ResManager_LoadRes. A Lua function in slot 2
		// produces a new delegate instance on every call, separate from the one built when
		// loading.
		Zero.ZeroEngine.Base.ResManager.LoadFinished arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (Zero.ZeroEngine.Base.ResManager.LoadFinished)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Base.ResManager.LoadFinished));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		Zero.Utils.LuaUtils.ResManager_CancelLoadRes(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int USpriteMgr_GetPreloadSprite(IntPtr L)
	{
		// Two integers from slots 1 and 2, each truncated. The result of GetPreloadSprite is
		// pushed as one value.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		var result = Zero.Utils.LuaUtils.USpriteMgr_GetPreloadSprite(arg0, arg1);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int USpriteMgr_SetImgSpriteAsync(IntPtr L)
	{
		// An Image in slot 1, then four integers in slots 2 to 5, each truncated toward zero.
		UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.UI.Image));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		Zero.Utils.LuaUtils.USpriteMgr_SetImgSpriteAsync(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int USpriteMgr_SetImgNativeSpriteAsync(IntPtr L)
	{
		// Same five-slot layout as USpriteMgr_SetImgSpriteAsync, forwarded to the native variant.
		UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.UI.Image));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		Zero.Utils.LuaUtils.USpriteMgr_SetImgNativeSpriteAsync(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UIResMgr_GetUIGO(IntPtr L)
	{
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		// Unlike the ResManager callbacks, the closure below pushes its parameter with Push rather
		// than PushObject. The overload is therefore chosen from the declared parameter type of
		// UIGOLoaded.
		MELRAVO.Game.Res.UIResMgr.UIGOLoaded arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (MELRAVO.Game.Res.UIResMgr.UIGOLoaded)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Res.UIResMgr.UIGOLoaded));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// The third argument is a boolean read from slot 3. The other UIResMgr callbacks take only
		// two arguments.
		bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
		Zero.Utils.LuaUtils.UIResMgr_GetUIGO(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UIResMgr_GetUIGOAndUnload(IntPtr L)
	{
		// Same delegate handling as UIResMgr_GetUIGO, but without the boolean in slot 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		MELRAVO.Game.Res.UIResMgr.UIGOLoaded arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (MELRAVO.Game.Res.UIResMgr.UIGOLoaded)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Res.UIResMgr.UIGOLoaded));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		Zero.Utils.LuaUtils.UIResMgr_GetUIGOAndUnload(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UIResMgr_CancelGetUIGO(IntPtr L)
	{
		// Builds a new UIGOLoaded delegate in the same way, then passes it with the integer to the
		// cancel call.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		MELRAVO.Game.Res.UIResMgr.UIGOLoaded arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (MELRAVO.Game.Res.UIResMgr.UIGOLoaded)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Res.UIResMgr.UIGOLoaded));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		Zero.Utils.LuaUtils.UIResMgr_CancelGetUIGO(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UIResMgr_ReleaseUIGO(IntPtr L)
	{
		// Same two-argument pattern, forwarded to UIResMgr_ReleaseUIGO.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		MELRAVO.Game.Res.UIResMgr.UIGOLoaded arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (MELRAVO.Game.Res.UIResMgr.UIGOLoaded)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Res.UIResMgr.UIGOLoaded));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		Zero.Utils.LuaUtils.UIResMgr_ReleaseUIGO(arg0, arg1);
		return 0;
	}

	/// <summary>
	/// GetClassType pushes this field, and its value is fixed for the lifetime of the program.
	/// </summary>
	static Type classType = typeof(Zero.Utils.LuaUtils);
}
