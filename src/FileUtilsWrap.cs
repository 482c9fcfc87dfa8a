/*
 * Exposes the FileUtils helpers to Lua under the name FileUtils, with object as the base type. The
 * file operations are static: each reads its arguments from the Lua stack starting at slot 1,
 * calls the FileUtils method of the same name, and pushes the result when there is one. Each
 * returns the number of values it pushed. New builds an instance only when called with no
 * arguments, and root and resRoot are exposed as read-only static fields.
 */
using System;
using LuaInterface;

public class FileUtilsWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetFileDir", GetFileDir),
			new LuaMethod("MakeSureDirExists", MakeSureDirExists),
			new LuaMethod("IsFileExists", IsFileExists),
			new LuaMethod("GetMd5ByUrl", GetMd5ByUrl),
			new LuaMethod("DeleteFile", DeleteFile),
			new LuaMethod("DeleteDir", DeleteDir),
			new LuaMethod("ClearDir", ClearDir),
			new LuaMethod("CreateOrWriteTxtFile", CreateOrWriteTxtFile),
			new LuaMethod("ReadTxtFromFile", ReadTxtFromFile),
			new LuaMethod("CreateBinFile", CreateBinFile),
			new LuaMethod("GenFileMD5", GenFileMD5),
			new LuaMethod("GetFileSize", GetFileSize),
			new LuaMethod("New", _CreateFileUtils),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Both fields have null setters, so Lua can read root and resRoot but cannot assign them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("root", get_root, null),
			new LuaField("resRoot", get_resRoot, null),
		};

		LuaScriptMgr.RegisterLib(L, "FileUtils", typeof(FileUtils), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFileUtils(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only a call with an empty stack creates an instance. Any argument, even an explicit nil,
		// makes the stack non-empty and raises the invalid-arguments error.
		if (count == 0)
		{
			FileUtils obj = new FileUtils();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: FileUtils.New");
		}

		return 0;
	}

	static Type classType = typeof(FileUtils);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_root(IntPtr L)
	{
		LuaScriptMgr.Push(L, FileUtils.root);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resRoot(IntPtr L)
	{
		LuaScriptMgr.Push(L, FileUtils.resRoot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFileDir(IntPtr L)
	{
		// Static wrappers read their first argument from slot 1, so Lua must call them with a dot.
		// A colon call would put the FileUtils table in that slot instead of the path.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.GetFileDir(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MakeSureDirExists(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		FileUtils.MakeSureDirExists(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsFileExists(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = FileUtils.IsFileExists(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMd5ByUrl(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.GetMd5ByUrl(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeleteFile(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = FileUtils.DeleteFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeleteDir(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		bool o = FileUtils.DeleteDir(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearDir(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = FileUtils.ClearDir(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateOrWriteTxtFile(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		FileUtils.CreateOrWriteTxtFile(arg0, arg1);
		// Pushes nothing, so the Lua call returns no value.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadTxtFromFile(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.ReadTxtFromFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateBinFile(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The byte array is built by GetArrayNumber<byte> from the Lua array in slot 2; the
		// returned bool gives script the CreateBinFile result.
		byte[] arg1 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		bool o = FileUtils.CreateBinFile(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GenFileMD5(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.GenFileMD5(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFileSize(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The size arrives as a float and is pushed to script as a Lua number.
		float o = FileUtils.GetFileSize(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
