// Stand-in for UnityEngine.ParticleSystem (engine not available): no particles are drawn, but the
// playback clock is real: a system plays from when it appears (playOnAwake) or from Play(), emits for
// `duration` seconds (forever when looping), and stays alive until its last particles, which live
// `startLifetime` seconds, are gone.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool explicitCall;
        float playStart;
        readonly float created = Time.time;
        float clonedAt = float.NaN;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get; set; } = true;

        internal override void OnCloned() { explicitCall = false; clonedAt = Time.time; }

        // Before any Play call, a playOnAwake system plays from its creation.
        bool Playing(out float start)
        {
            if (explicitCall) { start = playStart; return true; }
            start = float.IsNaN(clonedAt) ? created : clonedAt;
            return playOnAwake && gameObject != null && gameObject.activeInHierarchy;
        }

        float EmissionEnd(float start) { return loop ? float.PositiveInfinity : start + duration; }

        public bool isPlaying
        {
            get
            {
                float start;
                if (!Playing(out start)) return false;
                return Time.time < EmissionEnd(start) + startLifetime;
            }
        }

        public bool IsAlive(bool withChildren)
        {
            if (isPlaying) return true;
            if (withChildren)
                foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                    if (ps != this && ps.isPlaying) return true;
            return false;
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var ps in Family(withChildren))
            {
                if (ps.isPlaying && ps.explicitCall) continue;
                ps.explicitCall = true; ps.playStart = Time.time;
            }
        }

        System.Collections.Generic.IEnumerable<ParticleSystem> Family(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            return gameObject.GetComponentsInChildren<ParticleSystem>(true);
        }
    }
}
