// Plain stand-ins for uLua's generated bindings of UGUI types (UnityEngine.UI and UnityEngine.EventSystems):
// each registers the type under its Lua name and its base, with no methods or fields but Text's text,
// which the own Text subclasses (InlieText, TextEx, NmText...) are given from Lua.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UnityEngine_EventSystems_BaseRaycasterWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.EventSystems.BaseRaycaster", typeof(BaseRaycaster), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_EventSystems_EventSystemWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.EventSystems.EventSystem", typeof(EventSystem), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_EventSystems_UIBehaviourWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.EventSystems.UIBehaviour", typeof(UIBehaviour), new LuaMethod[0], new LuaField[0], typeof(MonoBehaviour)); } }
/// <summary>
/// Registers no onClick field, which a generated uLua ButtonWrap exposes from Button's public
/// onClick property, so Lua code that reads button.onClick finds no onClick in this binding.
/// </summary>
public class UnityEngine_UI_ButtonWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Button", typeof(Button), new LuaMethod[0], new LuaField[0], typeof(Selectable)); } }
public class UnityEngine_UI_Button_ButtonClickedEventWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Button.ButtonClickedEvent", typeof(Button.ButtonClickedEvent), new LuaMethod[0], new LuaField[0], typeof(UnityEvent)); } }
public class UnityEngine_UI_CanvasScalerWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.CanvasScaler", typeof(CanvasScaler), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_GraphicRaycasterWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.GraphicRaycaster", typeof(GraphicRaycaster), new LuaMethod[0], new LuaField[0], typeof(BaseRaycaster)); } }
public class UnityEngine_UI_GraphicWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Graphic", typeof(Graphic), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_GridLayoutGroupWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.GridLayoutGroup", typeof(GridLayoutGroup), new LuaMethod[0], new LuaField[0], typeof(LayoutGroup)); } }
public class UnityEngine_UI_ILayoutElementWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.ILayoutElement", typeof(ILayoutElement), new LuaMethod[0], new LuaField[0], null); } }
public class UnityEngine_UI_ImageWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Image", typeof(Image), new LuaMethod[0], new LuaField[0], typeof(MaskableGraphic)); } }
public class UnityEngine_UI_InputFieldWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.InputField", typeof(InputField), new LuaMethod[0], new LuaField[0], typeof(Selectable)); } }
public class UnityEngine_UI_InputField_OnChangeEventWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.InputField.OnChangeEvent", typeof(InputField.OnChangeEvent), new LuaMethod[0], new LuaField[0], typeof(UnityEvent<string>)); } }
public class UnityEngine_UI_InputField_SubmitEventWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.InputField.SubmitEvent", typeof(InputField.SubmitEvent), new LuaMethod[0], new LuaField[0], typeof(UnityEvent<string>)); } }
public class UnityEngine_UI_LayoutElementWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.LayoutElement", typeof(LayoutElement), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_LayoutGroupWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.LayoutGroup", typeof(LayoutGroup), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_MaskWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Mask", typeof(Mask), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_MaskableGraphicWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.MaskableGraphic", typeof(MaskableGraphic), new LuaMethod[0], new LuaField[0], typeof(Graphic)); } }
public class UnityEngine_UI_RawImageWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.RawImage", typeof(RawImage), new LuaMethod[0], new LuaField[0], typeof(MaskableGraphic)); } }
public class UnityEngine_UI_ScrollRectWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.ScrollRect", typeof(ScrollRect), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_SelectableWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Selectable", typeof(Selectable), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_SliderWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Slider", typeof(Slider), new LuaMethod[0], new LuaField[0], typeof(Selectable)); } }
public class UnityEngine_UI_Slider_SliderEventWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Slider.SliderEvent", typeof(Slider.SliderEvent), new LuaMethod[0], new LuaField[0], typeof(UnityEvent<float>)); } }
/// <summary>
/// Only text is registered, while uLua's generated Text wrap also exposes Text's other public
/// properties such as font, fontSize and color, and its methods; the getter and setter follow
/// uLua's stack layout, with the object at index 1 and a new value at index 3.
/// </summary>
public class UnityEngine_UI_TextWrap
{
    public static void Register(IntPtr L)
    {
        LuaField[] fields = new LuaField[] { new LuaField("text", get_text, set_text) };
        LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Text", typeof(Text), new LuaMethod[0], fields, typeof(MaskableGraphic));
    }

    static Text Self(IntPtr L) { return (Text)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Text"); }
    static int get_text(IntPtr L) { LuaScriptMgr.Push(L, Self(L).text); return 1; }
    static int set_text(IntPtr L) { Self(L).text = LuaScriptMgr.GetString(L, 3); return 0; }
}
public class UnityEngine_UI_ToggleGroupWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.ToggleGroup", typeof(ToggleGroup), new LuaMethod[0], new LuaField[0], typeof(UIBehaviour)); } }
public class UnityEngine_UI_ToggleWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Toggle", typeof(Toggle), new LuaMethod[0], new LuaField[0], typeof(Selectable)); } }
public class UnityEngine_UI_Toggle_ToggleEventWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Toggle.ToggleEvent", typeof(Toggle.ToggleEvent), new LuaMethod[0], new LuaField[0], typeof(UnityEvent<bool>)); } }
