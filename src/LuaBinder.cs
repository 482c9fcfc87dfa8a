/*
 * Registers script-side bindings on demand: a caller passes a Lua state pointer and a bare type
 * name, Bind records that name in a shared list, appends "Wrap" and uses a string switch to pick
 * the wrapper whose static Register receives the same state. The list is static, so it is shared
 * by every state and every caller, and a name already in it returns before the switch. Names with
 * no matching case fall to default and do nothing beyond being recorded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LuaBinder {
	/// <summary>
	/// Entries are the bare names passed in, without the "Wrap" suffix, because the suffix is added
	/// to a local copy only after the Add. Contains scans the list from the start, so each Bind
	/// costs time in proportion to how many names are already recorded. The field is public, so
	/// other code can read or clear it; removing a name lets the next Bind for it reach its
	/// Register again.
	/// </summary>
	public static List<string> wrapList = new List<string>();

	/// <summary>
	/// type defaults to null, so a call that passes only the state does nothing: the null check
	/// returns before the list is touched. Bind never reads L itself; it only passes it to
	/// whichever Register the switch selects.
	/// </summary>
	public static void Bind(IntPtr L, string type = null)
	{
		// The duplicate check uses ordinal, case-sensitive string equality, so "Camera" and
		// "camera" are different entries.
		if (type == null || wrapList.Contains(type))
			return;
			
		// The name is recorded before dispatch, so it is already present while Register runs, and
		// a nested Bind for the same name during that call returns early instead of recursing. It
		// also means that if Register throws, the name stays recorded and later Bind calls for it
		// are skipped.
		wrapList.Add(type);

		// Only the local copy gains the suffix: Bind(L, "Transform") stores "Transform" in the
		// list and switches on "TransformWrap".
		type += "Wrap";

		// Case labels are wrapper class names that spell a type's path with underscores in place
		// of dots and nesting, so the caller must build the same form: "UnityEngine_UI_Button"
		// reaches UnityEngine_UI_ButtonWrap, while "Button" matches no case. Matching is exact and
		// case-sensitive.
		switch (type)
		{
			// Every case does the same thing: it passes L to one wrapper's static Register and
			// breaks. Adding a binding means adding a case here whose label equals the wrapper
			// class name.
			case "AnimatorStateInfoWrap": AnimatorStateInfoWrap.Register(L); break;
			case "AnimatorWrap": AnimatorWrap.Register(L); break;
			case "AppConstWrap": AppConstWrap.Register(L); break;
			case "ApplicationWrap": ApplicationWrap.Register(L); break;
			case "AssetBundleWrap": AssetBundleWrap.Register(L); break;
			case "AudioClipWrap": AudioClipWrap.Register(L); break;
			case "AudioSourceWrap": AudioSourceWrap.Register(L); break;
			case "BaseItemViewWrap": BaseItemViewWrap.Register(L); break;
			// Dotted namespaces become underscore-joined prefixes, so "Base_Net_AppNet" selects
			// this wrapper. A caller that passes only "AppNet" stores that name in the list but
			// finds no case.
			case "Base_Net_AppNetWrap": Base_Net_AppNetWrap.Register(L); break;
			case "Base_Net_NetDataWrap": Base_Net_NetDataWrap.Register(L); break;
			case "Base_Public_FilterWordManagerWrap": Base_Public_FilterWordManagerWrap.Register(L); break;
			case "Base_Public_LangWrap": Base_Public_LangWrap.Register(L); break;
			case "Base_Utils_StringUtilWrap": Base_Utils_StringUtilWrap.Register(L); break;
			case "BehaviourWrap": BehaviourWrap.Register(L); break;
			case "CameraWrap": CameraWrap.Register(L); break;
			case "CanvasDepthVOListWrap": CanvasDepthVOListWrap.Register(L); break;
			case "CanvasDepthVOWrap": CanvasDepthVOWrap.Register(L); break;
			case "CanvasWrap": CanvasWrap.Register(L); break;
			case "ColorWrap": ColorWrap.Register(L); break;
			case "ComponentWrap": ComponentWrap.Register(L); break;
			case "Core_Utils_PhoneUtilWrap": Core_Utils_PhoneUtilWrap.Register(L); break;
			case "DebuggerWrap": DebuggerWrap.Register(L); break;
			case "DebugWrap": DebugWrap.Register(L); break;
			case "DelegateWrap": DelegateWrap.Register(L); break;
			case "DevConfigMgrWrap": DevConfigMgrWrap.Register(L); break;
			case "DG_Tweening_DOTweenWrap": DG_Tweening_DOTweenWrap.Register(L); break;
			case "DG_Tweening_DOVirtualWrap": DG_Tweening_DOVirtualWrap.Register(L); break;
			case "DG_Tweening_EaseWrap": DG_Tweening_EaseWrap.Register(L); break;
			case "DG_Tweening_SequenceWrap": DG_Tweening_SequenceWrap.Register(L); break;
			// Generic instantiations are named with their type arguments joined by underscores, so
			// the caller passes "Dictionary_int_int" to reach this case. Each closed generic needs
			// its own entry, so "Dictionary_int_float" would fall to default.
			case "Dictionary_int_intWrap": Dictionary_int_intWrap.Register(L); break;
			case "DragRotationWrap": DragRotationWrap.Register(L); break;
			case "DragSettingEventWrap": DragSettingEventWrap.Register(L); break;
			case "DragSwitchPageWrap": DragSwitchPageWrap.Register(L); break;
			// Bind records only the name it was given, so reaching Dictionary_int_intWrap does not
			// record "Enumerator_int_int". That name reaches this case only on its own Bind call.
			case "Enumerator_int_intWrap": Enumerator_int_intWrap.Register(L); break;
			case "EnumWrap": EnumWrap.Register(L); break;
			case "FileUtilsWrap": FileUtilsWrap.Register(L); break;
			case "FontWrap": FontWrap.Register(L); break;
			case "GameGlobalWrap": GameGlobalWrap.Register(L); break;
			case "GameObjectWrap": GameObjectWrap.Register(L); break;
			case "Game_GameCommPathsWrap": Game_GameCommPathsWrap.Register(L); break;
			case "Game_Manager_SoundFxManagerWrap": Game_Manager_SoundFxManagerWrap.Register(L); break;
			case "GCloud_Voice_GCloudVoiceProxyWrap": GCloud_Voice_GCloudVoiceProxyWrap.Register(L); break;
			case "GlobalWrap": GlobalWrap.Register(L); break;
			case "IEnumeratorWrap": IEnumeratorWrap.Register(L); break;
			case "InlieSpriteTextWrap": InlieSpriteTextWrap.Register(L); break;
			case "InlieTextWrap": InlieTextWrap.Register(L); break;
			case "InputFieldExWrap": InputFieldExWrap.Register(L); break;
			case "InputWrap": InputWrap.Register(L); break;
			case "KCPClientWrap": KCPClientWrap.Register(L); break;
			case "KeyCodeWrap": KeyCodeWrap.Register(L); break;
			case "KeyValuePair_int_intWrap": KeyValuePair_int_intWrap.Register(L); break;
			case "LaunchWrap": LaunchWrap.Register(L); break;
			case "LightmapDataWrap": LightmapDataWrap.Register(L); break;
			case "LightmapSettingsWrap": LightmapSettingsWrap.Register(L); break;
			case "LODGroupWrap": LODGroupWrap.Register(L); break;
			case "LODWrap": LODWrap.Register(L); break;
			case "MarshalByRefObjectWrap": MarshalByRefObjectWrap.Register(L); break;
			case "MaterialWrap": MaterialWrap.Register(L); break;
			case "MathfWrap": MathfWrap.Register(L); break;
			case "MeshRendererWrap": MeshRendererWrap.Register(L); break;
			case "MonoBehaviourWrap": MonoBehaviourWrap.Register(L); break;
			// ObjectWrap and System_ObjectWrap are separate cases, reached by "Object" and
			// "System_Object". The short and qualified names select different wrappers and are
			// separate list entries, so binding one does not mark the other as bound.
			case "ObjectWrap": ObjectWrap.Register(L); break;
			case "ParticleSystemRendererWrap": ParticleSystemRendererWrap.Register(L); break;
			case "PingWrap": PingWrap.Register(L); break;
			case "PlayerPrefsWrap": PlayerPrefsWrap.Register(L); break;
			case "Plugins_Utils_ApmSimpleLoggerWrap": Plugins_Utils_ApmSimpleLoggerWrap.Register(L); break;
			case "Plugins_Utils_DownloaderWrap": Plugins_Utils_DownloaderWrap.Register(L); break;
			case "Plugins_XG_Component_PlayerBindPointsWrap": Plugins_XG_Component_PlayerBindPointsWrap.Register(L); break;
			case "Plugins_XG_Component_QualityOptionalNodesWrap": Plugins_XG_Component_QualityOptionalNodesWrap.Register(L); break;
			case "Plugins_XG_Utils_NetUtilsWrap": Plugins_XG_Utils_NetUtilsWrap.Register(L); break;
			case "PointerDeselectEventWrap": PointerDeselectEventWrap.Register(L); break;
			case "PointerDownEventWrap": PointerDownEventWrap.Register(L); break;
			case "PointerEnterEventWrap": PointerEnterEventWrap.Register(L); break;
			case "PointerExitEventWrap": PointerExitEventWrap.Register(L); break;
			// The caller must pass a label's exact casing: "PointerselectEvent" reaches this case,
			// while "PointerSelectEvent" is recorded in the list and then falls through to
			// default.
			case "PointerselectEventWrap": PointerselectEventWrap.Register(L); break;
			case "QualitySettingsWrap": QualitySettingsWrap.Register(L); break;
			case "RectTransformWrap": RectTransformWrap.Register(L); break;
			case "RectWrap": RectWrap.Register(L); break;
			case "RendererWrap": RendererWrap.Register(L); break;
			case "RenderTextureWrap": RenderTextureWrap.Register(L); break;
			case "RuntimeAnimatorControllerWrap": RuntimeAnimatorControllerWrap.Register(L); break;
			case "ScreenWrap": ScreenWrap.Register(L); break;
			case "SDKAndroidProxyWrap": SDKAndroidProxyWrap.Register(L); break;
			case "SDKIosProxyWrap": SDKIosProxyWrap.Register(L); break;
			case "SdkLogTypeWrap": SdkLogTypeWrap.Register(L); break;
			case "SDKProxyWrap": SDKProxyWrap.Register(L); break;
			case "ShaderWrap": ShaderWrap.Register(L); break;
			case "SkinnedMeshRendererWrap": SkinnedMeshRendererWrap.Register(L); break;
			case "SpriteGraphicManagerWrap": SpriteGraphicManagerWrap.Register(L); break;
			case "SpriteGraphicWrap": SpriteGraphicWrap.Register(L); break;
			case "SpriteRendererWrap": SpriteRendererWrap.Register(L); break;
			case "SpriteWrap": SpriteWrap.Register(L); break;
			// This lowercase label is reached only by the bare name "string"; "String" or
			// "System_String" would not select it.
			case "stringWrap": stringWrap.Register(L); break;
			case "SystemInfoWrap": SystemInfoWrap.Register(L); break;
			case "System_IO_StreamWrap": System_IO_StreamWrap.Register(L); break;
			case "System_ObjectWrap": System_ObjectWrap.Register(L); break;
			case "TextPicWrap": TextPicWrap.Register(L); break;
			case "Texture2DWrap": Texture2DWrap.Register(L); break;
			case "TextureWrap": TextureWrap.Register(L); break;
			case "TimeWrap": TimeWrap.Register(L); break;
			case "TransformWrap": TransformWrap.Register(L); break;
			case "TweenPositionWrap": TweenPositionWrap.Register(L); break;
			case "TweenScaleWrap": TweenScaleWrap.Register(L); break;
			case "TypeWrap": TypeWrap.Register(L); break;
			case "UguiExtensions_AbstractListViewWrap": UguiExtensions_AbstractListViewWrap.Register(L); break;
			// A nested type adds its enclosing type to the path, so the caller passes
			// "UguiExtensions_AbstractListView_MovementType" to reach this case.
			case "UguiExtensions_AbstractListView_MovementTypeWrap": UguiExtensions_AbstractListView_MovementTypeWrap.Register(L); break;
			case "UguiExtensions_BaseAdapterWrap": UguiExtensions_BaseAdapterWrap.Register(L); break;
			case "UguiExtensions_EmojiSymbolWrap": UguiExtensions_EmojiSymbolWrap.Register(L); break;
			case "UguiExtensions_Event_UguiEventDispatcherWrap": UguiExtensions_Event_UguiEventDispatcherWrap.Register(L); break;
			case "UguiExtensions_ListViewWrap": UguiExtensions_ListViewWrap.Register(L); break;
			case "UguiExtensions_NmImageWrap": UguiExtensions_NmImageWrap.Register(L); break;
			case "UguiExtensions_NmRawImageWrap": UguiExtensions_NmRawImageWrap.Register(L); break;
			case "UguiExtensions_NmTextWrap": UguiExtensions_NmTextWrap.Register(L); break;
			case "UguiExtensions_PhotoItemMonitorWrap": UguiExtensions_PhotoItemMonitorWrap.Register(L); break;
			case "UguiExtensions_TextExEmojiConfigWrap": UguiExtensions_TextExEmojiConfigWrap.Register(L); break;
			case "UguiExtensions_TextExEmojiPlayWrap": UguiExtensions_TextExEmojiPlayWrap.Register(L); break;
			case "UguiExtensions_TextExEmojiWrap": UguiExtensions_TextExEmojiWrap.Register(L); break;
			case "UguiExtensions_TextExWrap": UguiExtensions_TextExWrap.Register(L); break;
			case "UguiExtensions_TextEx_UrlClickEventWrap": UguiExtensions_TextEx_UrlClickEventWrap.Register(L); break;
			case "UguiExtensions_WrapChildrenFitterWrap": UguiExtensions_WrapChildrenFitterWrap.Register(L); break;
			case "UnityEngine_EventSystems_BaseRaycasterWrap": UnityEngine_EventSystems_BaseRaycasterWrap.Register(L); break;
			case "UnityEngine_EventSystems_EventSystemWrap": UnityEngine_EventSystems_EventSystemWrap.Register(L); break;
			case "UnityEngine_EventSystems_UIBehaviourWrap": UnityEngine_EventSystems_UIBehaviourWrap.Register(L); break;
			case "UnityEngine_Events_UnityEventBaseWrap": UnityEngine_Events_UnityEventBaseWrap.Register(L); break;
			case "UnityEngine_Events_UnityEventWrap": UnityEngine_Events_UnityEventWrap.Register(L); break;
			// The order of the cases has no effect on which one runs, because the switch matches
			// the whole string. A repeated label would not compile, so each wrapper can appear
			// only once.
			case "UnityEngine_Experimental_Director_DirectorPlayerWrap": UnityEngine_Experimental_Director_DirectorPlayerWrap.Register(L); break;
			case "UnityEngine_Profiling_ProfilerWrap": UnityEngine_Profiling_ProfilerWrap.Register(L); break;
			case "UnityEngine_UI_ButtonWrap": UnityEngine_UI_ButtonWrap.Register(L); break;
			// Nested event types carry both the namespace and the enclosing type, as in
			// "UnityEngine_UI_Button_ButtonClickedEvent". The outer "UnityEngine_UI_Button" and
			// the nested name are separate entries and are bound by separate calls.
			case "UnityEngine_UI_Button_ButtonClickedEventWrap": UnityEngine_UI_Button_ButtonClickedEventWrap.Register(L); break;
			case "UnityEngine_UI_CanvasScalerWrap": UnityEngine_UI_CanvasScalerWrap.Register(L); break;
			case "UnityEngine_UI_Extensions_ScrollSnapWrap": UnityEngine_UI_Extensions_ScrollSnapWrap.Register(L); break;
			case "UnityEngine_UI_GraphicRaycasterWrap": UnityEngine_UI_GraphicRaycasterWrap.Register(L); break;
			case "UnityEngine_UI_GraphicWrap": UnityEngine_UI_GraphicWrap.Register(L); break;
			case "UnityEngine_UI_GridLayoutGroupWrap": UnityEngine_UI_GridLayoutGroupWrap.Register(L); break;
			case "UnityEngine_UI_ILayoutElementWrap": UnityEngine_UI_ILayoutElementWrap.Register(L); break;
			case "UnityEngine_UI_ImageWrap": UnityEngine_UI_ImageWrap.Register(L); break;
			case "UnityEngine_UI_Image_FillMethodWrap": UnityEngine_UI_Image_FillMethodWrap.Register(L); break;
			case "UnityEngine_UI_Image_TypeWrap": UnityEngine_UI_Image_TypeWrap.Register(L); break;
			case "UnityEngine_UI_InputFieldWrap": UnityEngine_UI_InputFieldWrap.Register(L); break;
			case "UnityEngine_UI_InputField_OnChangeEventWrap": UnityEngine_UI_InputField_OnChangeEventWrap.Register(L); break;
			case "UnityEngine_UI_InputField_SubmitEventWrap": UnityEngine_UI_InputField_SubmitEventWrap.Register(L); break;
			case "UnityEngine_UI_LayoutElementWrap": UnityEngine_UI_LayoutElementWrap.Register(L); break;
			case "UnityEngine_UI_LayoutGroupWrap": UnityEngine_UI_LayoutGroupWrap.Register(L); break;
			case "UnityEngine_UI_MaskableGraphicWrap": UnityEngine_UI_MaskableGraphicWrap.Register(L); break;
			case "UnityEngine_UI_MaskWrap": UnityEngine_UI_MaskWrap.Register(L); break;
			case "UnityEngine_UI_RawImageWrap": UnityEngine_UI_RawImageWrap.Register(L); break;
			case "UnityEngine_UI_ScrollRectWrap": UnityEngine_UI_ScrollRectWrap.Register(L); break;
			case "UnityEngine_UI_SelectableWrap": UnityEngine_UI_SelectableWrap.Register(L); break;
			case "UnityEngine_UI_SliderWrap": UnityEngine_UI_SliderWrap.Register(L); break;
			case "UnityEngine_UI_Slider_SliderEventWrap": UnityEngine_UI_Slider_SliderEventWrap.Register(L); break;
			case "UnityEngine_UI_TextWrap": UnityEngine_UI_TextWrap.Register(L); break;
			case "UnityEngine_UI_ToggleGroupWrap": UnityEngine_UI_ToggleGroupWrap.Register(L); break;
			case "UnityEngine_UI_ToggleWrap": UnityEngine_UI_ToggleWrap.Register(L); break;
			case "UnityEngine_UI_Toggle_ToggleEventWrap": UnityEngine_UI_Toggle_ToggleEventWrap.Register(L); break;
			// Generic event types use the same joined form, with one case for each type argument.
			// "UnityEvent_bool" and "UnityEvent_Vector3" are separate names, so each is recorded
			// and registered on its own.
			case "UnityEvent_boolWrap": UnityEvent_boolWrap.Register(L); break;
			case "UnityEvent_floatWrap": UnityEvent_floatWrap.Register(L); break;
			case "UnityEvent_intWrap": UnityEvent_intWrap.Register(L); break;
			case "UnityEvent_stringWrap": UnityEvent_stringWrap.Register(L); break;
			case "UnityEvent_Vector2Wrap": UnityEvent_Vector2Wrap.Register(L); break;
			case "UnityEvent_Vector3Wrap": UnityEvent_Vector3Wrap.Register(L); break;
			case "UniWebViewTransitionEdgeWrap": UniWebViewTransitionEdgeWrap.Register(L); break;
			case "UniWebViewWrap": UniWebViewWrap.Register(L); break;
			case "UpMoveCancelEventWrap": UpMoveCancelEventWrap.Register(L); break;
			case "UtilWrap": UtilWrap.Register(L); break;
			case "Vector3Wrap": Vector3Wrap.Register(L); break;
			case "WatchGameEventWrap": WatchGameEventWrap.Register(L); break;
			case "WWWWrap": WWWWrap.Register(L); break;
			// The cases from here to the end follow the same rule: the bare name passed to Bind is
			// the label with "Wrap" removed, such as "XG_Game_Base_CollisionRange" for this one.
			case "XG_Game_Base_CollisionRangeWrap": XG_Game_Base_CollisionRangeWrap.Register(L); break;
			case "XG_Game_Base_ICircleRangeWrap": XG_Game_Base_ICircleRangeWrap.Register(L); break;
			case "XG_Game_Control_MainPlayerInputWrap": XG_Game_Control_MainPlayerInputWrap.Register(L); break;
			case "XG_Game_Map_ElementAtlasesMgrWrap": XG_Game_Map_ElementAtlasesMgrWrap.Register(L); break;
			case "XG_Game_Map_FoodMgrWrap": XG_Game_Map_FoodMgrWrap.Register(L); break;
			case "XG_Game_Map_FoodWrap": XG_Game_Map_FoodWrap.Register(L); break;
			case "XG_Game_Map_GrassMgrWrap": XG_Game_Map_GrassMgrWrap.Register(L); break;
			case "XG_Game_Map_GrassWrap": XG_Game_Map_GrassWrap.Register(L); break;
			case "XG_Game_Map_Grass_GrassActionTypeWrap": XG_Game_Map_Grass_GrassActionTypeWrap.Register(L); break;
			case "XG_Game_Map_Grass_GrassTypeWrap": XG_Game_Map_Grass_GrassTypeWrap.Register(L); break;
			case "XG_Game_Map_MapUtilsWrap": XG_Game_Map_MapUtilsWrap.Register(L); break;
			case "XG_Game_PreloadResesWrap": XG_Game_PreloadResesWrap.Register(L); break;
			case "XG_Game_PreloadResTypeWrap": XG_Game_PreloadResTypeWrap.Register(L); break;
			case "XG_Game_Prop_BubbleControllerWrap": XG_Game_Prop_BubbleControllerWrap.Register(L); break;
			case "XG_Game_Res_UIResMgrWrap": XG_Game_Res_UIResMgrWrap.Register(L); break;
			case "XG_Game_Role_CCMotionWrap": XG_Game_Role_CCMotionWrap.Register(L); break;
			case "XG_Game_Role_FollowMoveWrap": XG_Game_Role_FollowMoveWrap.Register(L); break;
			case "XG_Game_Role_Player_PlayerCollisionDetectionWrap": XG_Game_Role_Player_PlayerCollisionDetectionWrap.Register(L); break;
			case "XG_Game_Role_Player_PlayerWrap": XG_Game_Role_Player_PlayerWrap.Register(L); break;
			case "XG_Game_Utils_Component_DoTweenMWrap": XG_Game_Utils_Component_DoTweenMWrap.Register(L); break;
			case "XG_Game_Utils_Component_ForUI_CanvasDepthWrap": XG_Game_Utils_Component_ForUI_CanvasDepthWrap.Register(L); break;
			case "XG_Game_Utils_Component_ForUniWebView_MobileWebViewWrap": XG_Game_Utils_Component_ForUniWebView_MobileWebViewWrap.Register(L); break;
			case "XG_Game_Utils_FPSWrap": XG_Game_Utils_FPSWrap.Register(L); break;
			case "XG_Game_Utils_ProtoUtilsWrap": XG_Game_Utils_ProtoUtilsWrap.Register(L); break;
			case "XG_Game_Utils_ToolkitWrap": XG_Game_Utils_ToolkitWrap.Register(L); break;
			case "Zero_Game_Consts_GameDefineWrap": Zero_Game_Consts_GameDefineWrap.Register(L); break;
			case "Zero_Game_Map_MapDataWrap": Zero_Game_Map_MapDataWrap.Register(L); break;
			case "Zero_Game_Map_MapItemWrap": Zero_Game_Map_MapItemWrap.Register(L); break;
			case "Zero_Socket_HttpRequestWrap": Zero_Socket_HttpRequestWrap.Register(L); break;
			case "Zero_UI_FirstLoadViewWrap": Zero_UI_FirstLoadViewWrap.Register(L); break;
			case "Zero_UI_UGUIToolsWrap": Zero_UI_UGUIToolsWrap.Register(L); break;
			case "Zero_UI_USpriteMgrWrap": Zero_UI_USpriteMgrWrap.Register(L); break;
			case "Zero_Utils_ApmLoggerWrap": Zero_Utils_ApmLoggerWrap.Register(L); break;
			case "Zero_Utils_ImageLoaderWrap": Zero_Utils_ImageLoaderWrap.Register(L); break;
			case "Zero_Utils_LuaUtilsWrap": Zero_Utils_LuaUtilsWrap.Register(L); break;
			case "Zero_Utils_TextureLoaderWrap": Zero_Utils_TextureLoaderWrap.Register(L); break;
			case "Zero_ZeroEngine_Base_ChatHttpAPIWrap": Zero_ZeroEngine_Base_ChatHttpAPIWrap.Register(L); break;
			case "Zero_ZeroEngine_Base_ChatMqttAPIWrap": Zero_ZeroEngine_Base_ChatMqttAPIWrap.Register(L); break;
			case "Zero_ZeroEngine_Base_LoadPriorityWrap": Zero_ZeroEngine_Base_LoadPriorityWrap.Register(L); break;
			case "Zero_ZeroEngine_Base_LoadResultWrap": Zero_ZeroEngine_Base_LoadResultWrap.Register(L); break;
			case "Zero_ZeroEngine_Base_ResItemWrap": Zero_ZeroEngine_Base_ResItemWrap.Register(L); break;
			case "Zero_ZeroEngine_Base_ResManagerWrap": Zero_ZeroEngine_Base_ResManagerWrap.Register(L); break;
			case "Zero_ZeroEngine_Game_ShaderManagerWrap": Zero_ZeroEngine_Game_ShaderManagerWrap.Register(L); break;
			case "Zero_ZeroEngine_Lua_DOTweenLuaWrap": Zero_ZeroEngine_Lua_DOTweenLuaWrap.Register(L); break;
			case "Zero_ZeroEngine_Lua_TweenLuaWrap": Zero_ZeroEngine_Lua_TweenLuaWrap.Register(L); break;
			// A name with no matching case stays in wrapList from the earlier Add, so every later
			// Bind for it returns at the duplicate check. Nothing here reports that the name had
			// no wrapper.
			default: break;
		}
	}
}
