// Stand-ins for the bindings of the game's own types that LuaBinder names but that exist nowhere and
// that no other code names: each registers the name only.
using System;

public class InputFieldExWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "InputFieldEx", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class UguiExtensions_EmojiSymbolWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UguiExtensions.EmojiSymbol", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class UguiExtensions_Event_UguiEventDispatcherWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UguiExtensions.Event.UguiEventDispatcher", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class UguiExtensions_TextExEmojiWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UguiExtensions.TextExEmoji", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class UguiExtensions_TextExEmojiConfigWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UguiExtensions.TextExEmojiConfig", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
public class UguiExtensions_TextExEmojiPlayWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UguiExtensions.TextExEmojiPlay", typeof(object), new LuaMethod[0], new LuaField[0], null); } }
