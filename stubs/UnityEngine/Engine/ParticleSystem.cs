// Stand-in for UnityEngine.ParticleSystem (engine not available): no particles are drawn, but the
// playback clock is real: a system plays from when it appears (playOnAwake) or from Play(), emits for
// `duration` seconds (forever when looping), and stays alive until its last particles, which live
// `startLifetime` seconds, are gone; Stop() ends emission.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing, stopped, explicitCall, emission = true;
        float playStart, stopAt = float.NegativeInfinity;
        readonly float created = Time.time;
        float clonedAt = float.NaN;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get { return emission; } set { emission = value; } }

        internal override void OnCloned() { explicitCall = false; playing = stopped = false; clonedAt = Time.time; stopAt = float.NegativeInfinity; }

        // Before any Play/Stop call, a playOnAwake system plays from its creation.
        bool Playing(out float start)
        {
            if (explicitCall) { start = playStart; return playing; }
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
        bool IsAliveSelf()
        {
            float start;
            if (Playing(out start)) return Time.time < EmissionEnd(start) + startLifetime;
            return stopped && Time.time < stopAt + startLifetime;
        }

        public bool IsAlive(bool withChildren)
        {
            if (IsAliveSelf()) return true;
            if (withChildren)
                foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                    if (ps != this && ps.IsAliveSelf()) return true;
            return false;
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var ps in Family(withChildren))
            {
                if (ps.isPlaying && ps.explicitCall) continue;
                ps.explicitCall = true; ps.playing = true; ps.stopped = false; ps.playStart = Time.time;
            }
        }
        public void Stop(bool withChildren)
        {
            foreach (var ps in Family(withChildren))
            {
                float start;
                bool was = ps.Playing(out start);
                ps.explicitCall = true; ps.playing = false;
                if (was && ps.emission) { ps.stopped = true; ps.stopAt = Mathf.Min(Time.time, ps.EmissionEnd(start)); }
            }
        }

        System.Collections.Generic.IEnumerable<ParticleSystem> Family(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            return gameObject.GetComponentsInChildren<ParticleSystem>(true);
        }
    }
}
