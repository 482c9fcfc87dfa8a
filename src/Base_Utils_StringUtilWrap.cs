/*
 * Exposes the static string helpers of Base.Utils.StringUtil to Lua scripts, plus a parameterless
 * constructor and a way to fetch the wrapped Type. Register hands LuaScriptMgr.RegisterLib a table
 * of Lua-visible names, each paired with a static callback. When Lua calls one of those names, the
 * callback reads its arguments from the Lua stack by position, calls the matching C# method and
 * pushes the result back. It then returns how many values it pushed. Where StringUtil has
 * overloads, the wrapper chooses one by the number of arguments on the stack. The only shared
 * state is the cached classType.
 */
using System;
using LuaInterface;

public class Base_Utils_StringUtilWrap
{
	/// <summary>
	/// Cached once per AppDomain and handed back unchanged by GetClassType, so Lua always sees the
	/// same Type instance.
	/// </summary>
	static Type classType = typeof(Base.Utils.StringUtil);

	public static void Register(IntPtr L)
	{
		// Each entry binds a Lua-visible name to one static callback below; the names mirror the
		// C# method names exactly, including their mixed casing, and "New" maps to the constructor
		// wrapper. A new wrapper method is unreachable from Lua until it gets an entry here.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("isEmpty", isEmpty),
			new LuaMethod("isEquals", isEquals),
			new LuaMethod("formatCurrency", formatCurrency),
			new LuaMethod("formatNumStr", formatNumStr),
			new LuaMethod("IsNumber", IsNumber),
			new LuaMethod("GetNoSuffixString", GetNoSuffixString),
			new LuaMethod("isNum", isNum),
			new LuaMethod("GetValueListFromString", GetValueListFromString),
			new LuaMethod("SplitVoString", SplitVoString),
			new LuaMethod("GetValueString", GetValueString),
			new LuaMethod("GetValueInt", GetValueInt),
			new LuaMethod("GetAttrListRange", GetAttrListRange),
			new LuaMethod("GetAttrRange", GetAttrRange),
			new LuaMethod("IsValidConfigParam", IsValidConfigParam),
			new LuaMethod("GetValueCost", GetValueCost),
			new LuaMethod("GetMonsterList", GetMonsterList),
			new LuaMethod("GetArrayStringToInt", GetArrayStringToInt),
			new LuaMethod("Get2DArrayStringToInt", Get2DArrayStringToInt),
			new LuaMethod("Get2DArrayStringToInt2", Get2DArrayStringToInt2),
			new LuaMethod("Get3DArrayStringToInt", Get3DArrayStringToInt),
			new LuaMethod("GetStringToIntEx", GetStringToIntEx),
			new LuaMethod("GetStringToInt", GetStringToInt),
			new LuaMethod("GetStringToUInt", GetStringToUInt),
			new LuaMethod("GetCharLength", GetCharLength),
			new LuaMethod("ConvertMessyContent", ConvertMessyContent),
			new LuaMethod("IsChinese", IsChinese),
			new LuaMethod("IsChineseOrWhiteName", IsChineseOrWhiteName),
			new LuaMethod("isLegalAndWhiteName", isLegalAndWhiteName),
			new LuaMethod("IsStringHasChinese", IsStringHasChinese),
			new LuaMethod("IsEnglish", IsEnglish),
			new LuaMethod("IsSymbolNormal", IsSymbolNormal),
			new LuaMethod("SpliteMsgByList", SpliteMsgByList),
			new LuaMethod("SpliteByVector3List", SpliteByVector3List),
			new LuaMethod("GetFormatString", GetFormatString),
			new LuaMethod("RegexReplace", RegexReplace),
			new LuaMethod("ChangeColorString", ChangeColorString),
			new LuaMethod("changeY2G", changeY2G),
			new LuaMethod("New", _CreateBase_Utils_StringUtil),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Empty, so no fields or properties of StringUtil are readable from Lua, only the methods
		// listed above.
		LuaField[] fields = new LuaField[]
		{
		};

		// The dotted name is the path under which Lua scripts reach these functions; System.Object
		// is passed as the base type argument.
		LuaScriptMgr.RegisterLib(L, "Base.Utils.StringUtil", typeof(Base.Utils.StringUtil), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks the method as callable from native code, which
	/// ahead-of-time compiled platforms require for delegates passed to the Lua library.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBase_Utils_StringUtil(IntPtr L)
	{
		// lua_gettop gives the number of arguments Lua passed, so New accepts only a call with no
		// arguments; any extra argument falls through to the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Base.Utils.StringUtil obj = new Base.Utils.StringUtil();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Reports the bad call to the Lua side with the C# method name, so script authors can
			// see which binding rejected their arguments.
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Utils.StringUtil.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Returning 1 tells Lua that exactly one value, the Type object, was pushed as the call's
		// result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isEmpty(IntPtr L)
	{
		// Arguments are read by 1-based Lua stack index, so Lua must pass them in the same order
		// as the C# parameters.
		string str = LuaScriptMgr.GetLuaString(L, 1);
		bool o = Base.Utils.StringUtil.isEmpty(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isEquals(IntPtr L)
	{
		string str1 = LuaScriptMgr.GetLuaString(L, 1);
		string str2 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = Base.Utils.StringUtil.isEquals(str1, str2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int formatCurrency(IntPtr L)
	{
		// Lua numbers arrive as double and the cast to int truncates toward zero, so 1234.9
		// becomes 1234 and -5.6 becomes -5 before formatCurrency sees it.
		int money = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = Base.Utils.StringUtil.formatCurrency(money);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int formatNumStr(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		string o = Base.Utils.StringUtil.formatNumStr(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsNumber(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		// start and end are truncated the same way as other numeric arguments, so 2.9 and 5.1
		// reach IsNumber as 2 and 5.
		int start = (int)LuaScriptMgr.GetNumber(L, 2);
		int end = (int)LuaScriptMgr.GetNumber(L, 3);
		bool o = Base.Utils.StringUtil.IsNumber(s, start, end);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNoSuffixString(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		string o = Base.Utils.StringUtil.GetNoSuffixString(s);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isNum(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		bool o = Base.Utils.StringUtil.isNum(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetValueListFromString(IntPtr L)
	{
		string name = LuaScriptMgr.GetLuaString(L, 1);
		// The separator is read as a number and cast to char, so Lua has to pass a character code.
		// For example, 44 yields ','.
		char splitor = (char)LuaScriptMgr.GetNumber(L, 2);
		string[] o = Base.Utils.StringUtil.GetValueListFromString(name, splitor);
		// The string array is handed to PushArray, unlike GetAttrListRange below, which pushes its
		// List through PushObject.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SplitVoString(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		string pattern = LuaScriptMgr.GetLuaString(L, 2);
		string[] o = Base.Utils.StringUtil.SplitVoString(str, pattern);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetValueString(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		string o = Base.Utils.StringUtil.GetValueString(s);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetValueInt(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		int o = Base.Utils.StringUtil.GetValueInt(s);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAttrListRange(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		System.Collections.Generic.List<int> o = Base.Utils.StringUtil.GetAttrListRange(str);
		// The List<int> result is pushed with PushObject rather than PushArray, so Lua receives
		// the .NET list object itself.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAttrRange(IntPtr L)
	{
		// Two StringUtil overloads share this Lua name, and the argument count picks between them.
		// One argument returns the int array form; three arguments use the out-parameter form. Any
		// other count is rejected.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			string str = LuaScriptMgr.GetLuaString(L, 1);
			int[] o = Base.Utils.StringUtil.GetAttrRange(str);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		else if (count == 3)
		{
			// Only the first argument is read in this branch; the second and third merely select
			// the out-parameter overload, and their values are ignored.
			string str = LuaScriptMgr.GetLuaString(L, 1);
			int minNumber;
			int maxNumber;
			Base.Utils.StringUtil.GetAttrRange(str, out minNumber, out maxNumber);
			LuaScriptMgr.Push(L, minNumber);
			LuaScriptMgr.Push(L, maxNumber);
			// Both out values are pushed in order, min then max, and the return of 2 lets Lua
			// receive them as two results, e.g. local lo, hi = GetAttrRange(s, 0, 0).
			return 2;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Utils.StringUtil.GetAttrRange");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsValidConfigParam(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		bool o = Base.Utils.StringUtil.IsValidConfigParam(s);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetValueCost(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		string[] o = Base.Utils.StringUtil.GetValueCost(s);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMonsterList(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		string[] o = Base.Utils.StringUtil.GetMonsterList(str);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetArrayStringToInt(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		int[] o = Base.Utils.StringUtil.GetArrayStringToInt(s);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get2DArrayStringToInt(IntPtr L)
	{
		string src = LuaScriptMgr.GetLuaString(L, 1);
		int[][] o = Base.Utils.StringUtil.Get2DArrayStringToInt(src);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get2DArrayStringToInt2(IntPtr L)
	{
		string src = LuaScriptMgr.GetLuaString(L, 1);
		int[][] o = Base.Utils.StringUtil.Get2DArrayStringToInt2(src);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get3DArrayStringToInt(IntPtr L)
	{
		string src = LuaScriptMgr.GetLuaString(L, 1);
		int[][][] o = Base.Utils.StringUtil.Get3DArrayStringToInt(src);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStringToIntEx(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		int[] o = Base.Utils.StringUtil.GetStringToIntEx(s);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStringToInt(IntPtr L)
	{
		string ss = LuaScriptMgr.GetLuaString(L, 1);
		int[] o = Base.Utils.StringUtil.GetStringToInt(ss);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStringToUInt(IntPtr L)
	{
		string ss = LuaScriptMgr.GetLuaString(L, 1);
		uint[] o = Base.Utils.StringUtil.GetStringToUInt(ss);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCharLength(IntPtr L)
	{
		string s = LuaScriptMgr.GetLuaString(L, 1);
		int o = Base.Utils.StringUtil.GetCharLength(s);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConvertMessyContent(IntPtr L)
	{
		string fontName = LuaScriptMgr.GetLuaString(L, 1);
		string content = LuaScriptMgr.GetLuaString(L, 2);
		string o = Base.Utils.StringUtil.ConvertMessyContent(fontName, content);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsChinese(IntPtr L)
	{
		// Chooses the overload by argument count: one argument checks a whole string, while two
		// arguments check the character at the given index, truncated to int. Zero or more than
		// two arguments raise a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			string str = LuaScriptMgr.GetLuaString(L, 1);
			bool o = Base.Utils.StringUtil.IsChinese(str);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			string s = LuaScriptMgr.GetLuaString(L, 1);
			int index = (int)LuaScriptMgr.GetNumber(L, 2);
			bool o = Base.Utils.StringUtil.IsChinese(s, index);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Utils.StringUtil.IsChinese");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsChineseOrWhiteName(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		bool o = Base.Utils.StringUtil.IsChineseOrWhiteName(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isLegalAndWhiteName(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		bool o = Base.Utils.StringUtil.isLegalAndWhiteName(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsStringHasChinese(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		bool o = Base.Utils.StringUtil.IsStringHasChinese(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsEnglish(IntPtr L)
	{
		// Uses the same count-based dispatch as IsChinese: one argument for the whole-string
		// overload, two for the string-plus-index overload.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			string str = LuaScriptMgr.GetLuaString(L, 1);
			bool o = Base.Utils.StringUtil.IsEnglish(str);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			string s = LuaScriptMgr.GetLuaString(L, 1);
			int index = (int)LuaScriptMgr.GetNumber(L, 2);
			bool o = Base.Utils.StringUtil.IsEnglish(s, index);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Utils.StringUtil.IsEnglish");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSymbolNormal(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			// With one argument the value is taken as a character code, not a string. For example,
			// 33 becomes '!' before IsSymbolNormal(char) is called.
			char totalByte = (char)LuaScriptMgr.GetNumber(L, 1);
			bool o = Base.Utils.StringUtil.IsSymbolNormal(totalByte);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			// With two arguments the first is a string and the second an index, mirroring the
			// IsChinese and IsEnglish two-argument forms.
			string str = LuaScriptMgr.GetLuaString(L, 1);
			int index = (int)LuaScriptMgr.GetNumber(L, 2);
			bool o = Base.Utils.StringUtil.IsSymbolNormal(str, index);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Utils.StringUtil.IsSymbolNormal");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SpliteMsgByList(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		// The second and third arguments must be .NET List objects already held on the Lua side;
		// GetNetObject fetches each by stack index and the cast then requires the exact
		// List<string> or List<uint> type. A different object type makes the cast throw
		// InvalidCastException.
		System.Collections.Generic.List<string> arrayStr = (System.Collections.Generic.List<string>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<string>));
		System.Collections.Generic.List<uint> arrayIndex = (System.Collections.Generic.List<uint>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<uint>));
		string o = Base.Utils.StringUtil.SpliteMsgByList(str, arrayStr, arrayIndex);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SpliteByVector3List(IntPtr L)
	{
		// Reads argument 1 as a jagged array of int arrays. The resulting List<Vector3> is pushed
		// as a .NET object rather than converted to a Lua table.
		int[][] str = LuaScriptMgr.GetArrayObject<int[]>(L, 1);
		System.Collections.Generic.List<UnityEngine.Vector3> o = Base.Utils.StringUtil.SpliteByVector3List(str);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFormatString(IntPtr L)
	{
		string msg = LuaScriptMgr.GetLuaString(L, 1);
		string o = Base.Utils.StringUtil.GetFormatString(msg);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegexReplace(IntPtr L)
	{
		string input = LuaScriptMgr.GetLuaString(L, 1);
		string pattern = LuaScriptMgr.GetLuaString(L, 2);
		string replacement = LuaScriptMgr.GetLuaString(L, 3);
		// The pattern and replacement strings from Lua are passed through unchanged, so they
		// follow .NET regular expression syntax, not Lua pattern syntax.
		string o = Base.Utils.StringUtil.RegexReplace(input, pattern, replacement);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeColorString(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		string o = Base.Utils.StringUtil.ChangeColorString(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changeY2G(IntPtr L)
	{
		string str = LuaScriptMgr.GetLuaString(L, 1);
		// Like the other single-string helpers, the converted string is pushed as the only return
		// value.
		string o = Base.Utils.StringUtil.changeY2G(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
