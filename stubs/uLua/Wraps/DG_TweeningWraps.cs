// Plain stand-ins for uLua's generated bindings of DOTween types (DG.Tweening): each registers the
// type under its Lua name and its base, with no methods or fields.
using System;
using DG.Tweening;

public class DG_Tweening_DOTweenWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "DG.Tweening.DOTween", typeof(DOTween), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class DG_Tweening_DOVirtualWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "DG.Tweening.DOVirtual", typeof(DOVirtual), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class DG_Tweening_EaseWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "DG.Tweening.Ease", typeof(Ease), new LuaMethod[0], new LuaField[0], null); } }
public class DG_Tweening_SequenceWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "DG.Tweening.Sequence", typeof(Sequence), new LuaMethod[0], new LuaField[0], typeof(Tween)); } }
