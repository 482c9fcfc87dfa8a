// Stand-in for Unity's Animator (engine not available): no state machine graph is available, so the
// animator keeps its parameters (set values read back; triggers stay set until reset or Rebind) and
// a current state: the controller's first clip, or what Play chose. The state's normalized time
// advances with game time scaled by `speed`, over the length of the clip of that name (1 s if none).
// Stand-in extras for the host and asset loading: public constructors and a settable AnimationClip.length.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
        public RuntimeAnimatorController(params AnimationClip[] clips) { animationClips = clips; }
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public int nameHash { get { return fullPathHash; } }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == fullPathHash || h == shortNameHash; }
    }

    public class Animator : Behaviour
    {
        const string Layer = "Base Layer";
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        RuntimeAnimatorController controller;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        HashSet<string> triggers = new HashSet<string>();
        float speedValue = 1f;
        int fullHash, shortHash;
        float stateLength = 1f, normAtAnchor, anchorTime;
        bool stateChosen;

        /// <summary>
        /// applyRootMotion and cullingMode are only stored and have no effect here; in Unity, root
        /// motion moves the object and the culling mode changes when animation is evaluated.
        /// </summary>
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }

        internal override void OnCloned()
        {
            floats = new Dictionary<string, float>(floats);
            ints = new Dictionary<string, int>(ints);
            bools = new Dictionary<string, bool>(bools);
            triggers = new HashSet<string>(triggers);
            stateChosen = false;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; stateChosen = false; }
        }

        public float speed
        {
            get { return speedValue; }
            set { normAtAnchor = CurrentNormalized(); anchorTime = Time.time; speedValue = value; }
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            int h = (int)~crc;
            lock (names) names[h] = name ?? "";
            return h;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }

        /// <summary>
        /// Always false, since there are no transitions here; Unity reports true while a layer
        /// blends from one state to another.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }

        // Back to the default state with every parameter at its default.
        public void Rebind()
        {
            floats.Clear(); ints.Clear(); bools.Clear(); triggers.Clear();
            stateChosen = false;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            EnsureState();
            string n;
            lock (names) names.TryGetValue(stateNameHash, out n);
            bool same = stateNameHash == fullHash || stateNameHash == shortHash;
            if (n != null) Enter(n);
            else { fullHash = shortHash = stateNameHash; stateLength = 1f; }
            float start = float.IsNegativeInfinity(normalizedTime) ? (same ? CurrentNormalized() : 0f) : normalizedTime;
            normAtAnchor = start; anchorTime = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureState();
            // loop is never set, so it reads false even for a looping clip, unlike Unity, where it
            // tells whether the state loops.
            return new AnimatorStateInfo { fullPathHash = fullHash, shortNameHash = shortHash, normalizedTime = CurrentNormalized(), length = stateLength, speed = speedValue };
        }

        AnimationClip Clip(string shortName)
        {
            if (controller == null || shortName == null) return null;
            foreach (var c in controller.animationClips) if (c != null && c.name == shortName) return c;
            return null;
        }

        void Enter(string name)
        {
            string shortName = name.StartsWith(Layer + ".") ? name.Substring(Layer.Length + 1) : name;
            fullHash = StringToHash(Layer + "." + shortName);
            shortHash = StringToHash(shortName);
            var clip = Clip(shortName);
            stateLength = clip != null && clip.length > 0f ? clip.length : 1f;
        }

        void EnsureState()
        {
            if (stateChosen) return;
            stateChosen = true;
            var clips = controller != null ? controller.animationClips : null;
            Enter(clips != null && clips.Length > 0 && clips[0] != null ? clips[0].name : "");
            normAtAnchor = 0f; anchorTime = Time.time;
        }

        float CurrentNormalized()
        {
            if (!stateChosen) return 0f;
            return normAtAnchor + (Time.time - anchorTime) * speedValue / Math.Max(stateLength, 1e-6f);
        }
    }
}
