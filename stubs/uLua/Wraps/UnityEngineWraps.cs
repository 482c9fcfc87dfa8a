// Plain stand-ins for uLua's generated bindings of UnityEngine types (the engine's own, not UGUI's):
// each registers the type under its Lua name and its base, with no methods or fields but the members
// of WWW and UnityEvent that the project's code hands to Lua. The bases are Unity's (Animator's is
// DirectorPlayer, as in the Unity 5 versions whose bindings name it); value types, enums and
// interfaces have none, as in uLua.
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;

public class AnimatorStateInfoWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.AnimatorStateInfo", typeof(AnimatorStateInfo), new LuaMethod[0], new LuaField[0], null); } }
public class AnimatorWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Animator", typeof(Animator), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Experimental.Director.DirectorPlayer)); } }
public class ApplicationWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Application", typeof(Application), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class AssetBundleWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.AssetBundle", typeof(AssetBundle), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class AudioClipWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.AudioClip", typeof(AudioClip), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class AudioSourceWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.AudioSource", typeof(AudioSource), new LuaMethod[0], new LuaField[0], typeof(Behaviour)); } }
public class BehaviourWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Behaviour", typeof(Behaviour), new LuaMethod[0], new LuaField[0], typeof(Component)); } }
public class CameraWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Camera", typeof(Camera), new LuaMethod[0], new LuaField[0], typeof(Behaviour)); } }
public class CanvasWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Canvas", typeof(Canvas), new LuaMethod[0], new LuaField[0], typeof(Behaviour)); } }
public class ColorWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Color", typeof(Color), new LuaMethod[0], new LuaField[0], null); } }
public class ComponentWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Component", typeof(Component), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
/// <summary>
/// uLua's generated DebugWrap exposes Debug.Log, LogWarning and LogError to Lua; none of them are
/// registered here.
/// </summary>
public class DebugWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Debug", typeof(Debug), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class FontWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Font", typeof(Font), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
/// <summary>
/// Unlike uLua's generated GameObjectWrap, which exposes GameObject's constructors, methods such as
/// Find, GetComponent and SetActive, and properties such as transform, this registers none of them.
/// </summary>
public class GameObjectWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.GameObject", typeof(GameObject), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class InputWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Input", typeof(Input), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class KeyCodeWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.KeyCode", typeof(KeyCode), new LuaMethod[0], new LuaField[0], null); } }
public class LODWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.LOD", typeof(LOD), new LuaMethod[0], new LuaField[0], null); } }
public class LODGroupWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.LODGroup", typeof(LODGroup), new LuaMethod[0], new LuaField[0], typeof(Component)); } }
public class LightmapDataWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.LightmapData", typeof(LightmapData), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class LightmapSettingsWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.LightmapSettings", typeof(LightmapSettings), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class MaterialWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Material", typeof(Material), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class MathfWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Mathf", typeof(Mathf), new LuaMethod[0], new LuaField[0], null); } }
public class MeshRendererWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.MeshRenderer", typeof(MeshRenderer), new LuaMethod[0], new LuaField[0], typeof(Renderer)); } }
public class MonoBehaviourWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.MonoBehaviour", typeof(MonoBehaviour), new LuaMethod[0], new LuaField[0], typeof(Behaviour)); } }
public class ObjectWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Object", typeof(UnityEngine.Object), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class ParticleSystemRendererWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.ParticleSystemRenderer", typeof(ParticleSystemRenderer), new LuaMethod[0], new LuaField[0], typeof(Renderer)); } }
public class PingWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Ping", typeof(Ping), new LuaMethod[0], new LuaField[0], typeof(object)); } }
/// <summary>
/// uLua's generated PlayerPrefsWrap exposes GetString, SetString, GetInt and PlayerPrefs' other
/// static methods; none are registered here.
/// </summary>
public class PlayerPrefsWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.PlayerPrefs", typeof(PlayerPrefs), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class QualitySettingsWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.QualitySettings", typeof(QualitySettings), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class RectWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Rect", typeof(Rect), new LuaMethod[0], new LuaField[0], null); } }
public class RectTransformWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.RectTransform", typeof(RectTransform), new LuaMethod[0], new LuaField[0], typeof(Transform)); } }
public class RendererWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Renderer", typeof(Renderer), new LuaMethod[0], new LuaField[0], typeof(Component)); } }
public class RenderTextureWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.RenderTexture", typeof(RenderTexture), new LuaMethod[0], new LuaField[0], typeof(Texture)); } }
public class RuntimeAnimatorControllerWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.RuntimeAnimatorController", typeof(RuntimeAnimatorController), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class ScreenWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Screen", typeof(Screen), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class ShaderWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Shader", typeof(Shader), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class SkinnedMeshRendererWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.SkinnedMeshRenderer", typeof(SkinnedMeshRenderer), new LuaMethod[0], new LuaField[0], typeof(Renderer)); } }
public class SpriteWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Sprite", typeof(Sprite), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class SpriteRendererWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.SpriteRenderer", typeof(SpriteRenderer), new LuaMethod[0], new LuaField[0], typeof(Renderer)); } }
public class SystemInfoWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.SystemInfo", typeof(SystemInfo), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class TextureWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Texture", typeof(Texture), new LuaMethod[0], new LuaField[0], typeof(UnityEngine.Object)); } }
public class Texture2DWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Texture2D", typeof(Texture2D), new LuaMethod[0], new LuaField[0], typeof(Texture)); } }
/// <summary>
/// uLua's generated TimeWrap exposes Time's static properties such as deltaTime and time; this
/// registers none.
/// </summary>
public class TimeWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Time", typeof(Time), new LuaMethod[0], new LuaField[0], typeof(object)); } }
public class TransformWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Transform", typeof(Transform), new LuaMethod[0], new LuaField[0], typeof(Component)); } }
public class Vector3Wrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Vector3", typeof(Vector3), new LuaMethod[0], new LuaField[0], null); } }
// WWW's getters, for the WWW that HttpRequest.RequestByUrl hands its Lua callback.
public class WWWWrap
{
    public static void Register(IntPtr L)
    {
        // Each field has a getter and a null setter, so these five are read-only from Lua; uLua's
        // generated WWWWrap also registers a New constructor and WWW's other members, and no New
        // is registered here, so Lua cannot create a WWW through this binding.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("text", l => { LuaScriptMgr.Push(l, Self(l).text); return 1; }, null),
            new LuaField("bytes", l => { LuaScriptMgr.PushArray(l, Self(l).bytes); return 1; }, null),
            new LuaField("error", l => { LuaScriptMgr.Push(l, Self(l).error); return 1; }, null),
            new LuaField("isDone", l => { LuaScriptMgr.Push(l, Self(l).isDone); return 1; }, null),
            new LuaField("url", l => { LuaScriptMgr.Push(l, Self(l).url); return 1; }, null),
        };
        LuaScriptMgr.RegisterLib(L, "UnityEngine.WWW", typeof(WWW), new LuaMethod[0], fields, typeof(CustomYieldInstruction));
    }

    static WWW Self(IntPtr L) { return (WWW)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.WWW"); }
}

/// <summary>
/// Registers nothing, while a generated UnityEventBaseWrap exposes UnityEventBase's public methods
/// such as RemoveAllListeners and GetPersistentEventCount.
/// </summary>
public class UnityEngine_Events_UnityEventBaseWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Events.UnityEventBase", typeof(UnityEventBase), new LuaMethod[0], new LuaField[0], typeof(object)); } }
// UnityEvent's listeners from Lua (WrapChildrenFitter.layoutGroupComplete, ListView.LayoutCompeletAction),
// as UnityEvent_boolWrap does for UnityEvent<bool>: a Lua function or a UnityAction.
public class UnityEngine_Events_UnityEventWrap
{
    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("AddListener", AddListener),
            new LuaMethod("RemoveListener", RemoveListener),
            new LuaMethod("Invoke", Invoke),
        };
        LuaScriptMgr.RegisterLib(L, "UnityEngine.Events.UnityEvent", typeof(UnityEvent), regs, new LuaField[0], typeof(UnityEventBase));
    }

    static UnityEvent Self(IntPtr L) { return (UnityEvent)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent"); }

    static int AddListener(IntPtr L)
    {
        UnityEvent obj = Self(L);
        UnityAction arg0;
        if (LuaDLL.lua_type(L, 2) != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            arg0 = () =>
            {
                int top = func.BeginPCall();
                func.PCall(top, 0);
                func.EndPCall(top);
            };
            LuaEventListeners.Add(obj, func, arg0);
        }
        obj.AddListener(arg0);
        return 0;
    }

    static int RemoveListener(IntPtr L)
    {
        UnityEvent obj = Self(L);
        UnityAction arg0;
        if (LuaDLL.lua_type(L, 2) != LuaTypes.LUA_TFUNCTION)
            arg0 = (UnityAction)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction));
        else
            arg0 = LuaEventListeners.Take<UnityAction>(obj, LuaScriptMgr.GetLuaFunction(L, 2));
        obj.RemoveListener(arg0);
        return 0;
    }

    static int Invoke(IntPtr L)
    {
        Self(L).Invoke();
        return 0;
    }
}
public class UnityEvent_Vector2Wrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEvent_Vector2", typeof(UnityEvent<Vector2>), new LuaMethod[0], new LuaField[0], typeof(UnityEventBase)); } }
public class UnityEngine_Experimental_Director_DirectorPlayerWrap { public static void Register(IntPtr L) { LuaScriptMgr.RegisterLib(L, "UnityEngine.Experimental.Director.DirectorPlayer", typeof(UnityEngine.Experimental.Director.DirectorPlayer), new LuaMethod[0], new LuaField[0], typeof(Behaviour)); } }
