/*
 * Exposes the static state of Global to Lua scripts as a library table named "Global". Register
 * builds one table of callable methods and one table of fields, then hands both to
 * LuaScriptMgr.RegisterLib. Each field entry pairs a Lua name with a getter callback and, where
 * Lua may write it, a setter callback. Every getter pushes the current static value onto the Lua
 * stack, and every setter reads stack slot 3 and stores it straight into the matching static on
 * Global. Nothing is cached per instance, so a value written from Lua is at once visible to C# and
 * the reverse.
 */
using System;
using LuaInterface;

public class GlobalWrap
{
    public static void Register(IntPtr L)
    {
        // Entries callable as Global.New() and Global.GetClassType() from Lua; each name is bound
        // to the static callback beside it.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("New", _CreateGlobal),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Seven entries pass null as the setter: ABFilePostfix, GameResolutionWidth,
        // GameResolutionHeight, isFitWidth, MIX_FLAG, gameServerHost and gameServerPort. Only
        // their getters are registered. Every non-null setter named here must exist below with the
        // same Lua-facing type as its getter.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("ABFilePostfix", get_ABFilePostfix, null),
            new LuaField("account", get_account, set_account),
            new LuaField("uname", get_uname, set_uname),
            new LuaField("ext", get_ext, set_ext),
            new LuaField("sdkPlatform", get_sdkPlatform, set_sdkPlatform),
            new LuaField("sdkPlatformId", get_sdkPlatformId, set_sdkPlatformId),
            new LuaField("rawFNPTag", get_rawFNPTag, set_rawFNPTag),
            new LuaField("rawFNPid", get_rawFNPid, set_rawFNPid),
            new LuaField("sdkChannel", get_sdkChannel, set_sdkChannel),
            new LuaField("loginMsg", get_loginMsg, set_loginMsg),
            new LuaField("loginTimeStamp", get_loginTimeStamp, set_loginTimeStamp),
            new LuaField("loginTokens", get_loginTokens, set_loginTokens),
            new LuaField("showLoginView", get_showLoginView, set_showLoginView),
            new LuaField("assembly", get_assembly, set_assembly),
            new LuaField("defaultFrame", get_defaultFrame, set_defaultFrame),
            new LuaField("lowFrame", get_lowFrame, set_lowFrame),
            new LuaField("ignorePersistentAssetFiles", get_ignorePersistentAssetFiles, set_ignorePersistentAssetFiles),
            new LuaField("GameResolutionWidth", get_GameResolutionWidth, null),
            new LuaField("GameResolutionHeight", get_GameResolutionHeight, null),
            new LuaField("isFitHeight", get_isFitHeight, set_isFitHeight),
            new LuaField("urlList", get_urlList, set_urlList),
            new LuaField("isCheckUpdate", get_isCheckUpdate, set_isCheckUpdate),
            new LuaField("isVersionNameUpdated", get_isVersionNameUpdated, set_isVersionNameUpdated),
            new LuaField("isFitWidth", get_isFitWidth, null),
            new LuaField("MIX_FLAG", get_MIX_FLAG, null),
            new LuaField("gameServerHost", get_gameServerHost, null),
            new LuaField("gameServerPort", get_gameServerPort, null),
        };

        // Scripts can reach these names only after this call has run on the state L. The final
        // argument is the base type handed to RegisterLib along with the two tables.
        LuaScriptMgr.RegisterLib(L, "Global", typeof(Global), regs, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateGlobal(IntPtr L)
    {
        // lua_gettop returns the number of values on the stack, which for this call is the
        // argument count. Global.New() gives 0 and builds an instance, while Global.New(1) gives 1
        // and takes the error branch.
        int count = LuaDLL.lua_gettop(L);

        if (count == 0)
        {
            Global obj = new Global();
            // The new instance goes to Lua as a wrapped object. Returning 1 tells Lua that this
            // callback leaves one result on the stack.
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else
        {
            // luaL_error raises a Lua error carrying this message, so a script calling New with
            // any arguments gets an error and no object.
            LuaDLL.luaL_error(L, "invalid arguments to method: Global.New");
        }

        return 0;
    }
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type of Global so scripts can pass it back to C# APIs that take a
		// Type. Returning 1 reports that one result is on the stack.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Static field initialisers run before any static method of the class is used, so classType is
	/// set before GetClassType can read it, even though it is declared after that method.
	/// </summary>
	static Type classType = typeof(Global);

	/// <summary>
	/// Getter pattern used by every get_ callback below: push the current static value and return
	/// 1, the number of results left on the stack. No arguments are read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ABFilePostfix(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.ABFilePostfix);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_account(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.account);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_uname(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.uname);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ext(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.ext);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_sdkPlatform(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.sdkPlatform);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_sdkPlatformId(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.sdkPlatformId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rawFNPTag(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.rawFNPTag);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rawFNPid(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.rawFNPid);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_sdkChannel(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.sdkChannel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_gameServerHost(IntPtr L)
    {
        // Lua can read the server host and port but cannot change them, because neither field has
        // a setter registered in Register.
        LuaScriptMgr.Push(L, Global.gameServerHost);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_gameServerPort(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.gameServerPort);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_loginMsg(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.loginMsg);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_loginTimeStamp(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.loginTimeStamp);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_loginTokens(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.loginTokens);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_showLoginView(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.showLoginView);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_assembly(IntPtr L)
    {
        // PushObject is used for the Assembly and UrlList references, which go to Lua as wrapped
        // .NET objects. Strings, numbers and booleans go through Push.
        LuaScriptMgr.PushObject(L, Global.assembly);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_defaultFrame(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultFrame);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_lowFrame(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.lowFrame);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ignorePersistentAssetFiles(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.ignorePersistentAssetFiles);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GameResolutionWidth(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.GameResolutionWidth);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GameResolutionHeight(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.GameResolutionHeight);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isFitHeight(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.isFitHeight);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_urlList(IntPtr L)
    {
        LuaScriptMgr.PushObject(L, Global.urlList);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isCheckUpdate(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.isCheckUpdate);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isVersionNameUpdated(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.isVersionNameUpdated);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isFitWidth(IntPtr L)
    {
        // isFitWidth is read-only from Lua, while isFitHeight above has a setter.
        LuaScriptMgr.Push(L, Global.isFitWidth);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_MIX_FLAG(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.MIX_FLAG);
        return 1;
    }

    /// <summary>
    /// Setter pattern used by every set_ callback: the value at stack slot 3 is stored and 0 is
    /// returned, since a setter leaves no results. Slot 3 fits Lua's __newindex argument order of
    /// table, key, value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_account(IntPtr L)
    {
        Global.account = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_uname(IntPtr L)
    {
        Global.uname = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_ext(IntPtr L)
    {
        Global.ext = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_sdkPlatform(IntPtr L)
    {
        Global.sdkPlatform = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_sdkPlatformId(IntPtr L)
    {
        Global.sdkPlatformId = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rawFNPTag(IntPtr L)
    {
        Global.rawFNPTag = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rawFNPid(IntPtr L)
    {
        Global.rawFNPid = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_sdkChannel(IntPtr L)
    {
        Global.sdkChannel = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_loginMsg(IntPtr L)
    {
        Global.loginMsg = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_loginTimeStamp(IntPtr L)
    {
        // Lua numbers arrive as double, and the int cast truncates toward zero. For example,
        // 1700000000.9 is stored as 1700000000 and -2.7 as -2. The same truncation applies to
        // defaultFrame and lowFrame.
        Global.loginTimeStamp = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_loginTokens(IntPtr L)
    {
        Global.loginTokens = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_showLoginView(IntPtr L)
    {
        // GetBoolean reads slot 3 as a C# bool, which is then assigned directly to the static
        // field.
        Global.showLoginView = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_assembly(IntPtr L)
    {
        // GetNetObject is asked for an object of type Assembly, and the cast gives it that static
        // type before it is assigned.
        Global.assembly = (System.Reflection.Assembly)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Reflection.Assembly));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_defaultFrame(IntPtr L)
    {
        Global.defaultFrame = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_lowFrame(IntPtr L)
    {
        Global.lowFrame = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_ignorePersistentAssetFiles(IntPtr L)
    {
        Global.ignorePersistentAssetFiles = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isFitHeight(IntPtr L)
    {
        Global.isFitHeight = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_urlList(IntPtr L)
    {
        // Same pattern as set_assembly, but the expected type is UrlList. The assigned object
        // replaces the reference that get_urlList pushes to Lua.
        Global.urlList = (UrlList)LuaScriptMgr.GetNetObject(L, 3, typeof(UrlList));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isCheckUpdate(IntPtr L)
    {
        // Writing isCheckUpdate from Lua changes the same static field that C# code reads as
        // Global.isCheckUpdate.
        Global.isCheckUpdate = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isVersionNameUpdated(IntPtr L)
    {
        // Last setter in the table. Any new writable field needs a callback in this same form and
        // a matching entry in the fields array in Register.
        Global.isVersionNameUpdated = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }
}
