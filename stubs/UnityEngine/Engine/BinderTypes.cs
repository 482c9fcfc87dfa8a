// Stand-in for engine types that only the Lua binder names (LuaBinder registers a binding of each, and
// no game code uses them): plain declarations with Unity's base classes and no members.
namespace UnityEngine
{
    public struct LOD { }

    public class LODGroup : Component { }

    public sealed class Ping { }

    public sealed class QualitySettings : Object { }

    public sealed class ParticleSystemRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }
}

namespace UnityEngine.Experimental.Director
{
    // In the Unity versions that had it, the base class of Animator.
    public class DirectorPlayer : Behaviour { }
}
