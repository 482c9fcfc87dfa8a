// Stand-in for UnityEngine.AnimationCurve (engine not available): real math for the members the game code calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        private readonly List<Keyframe> m_Keys = new List<Keyframe>();

        public int length { get { return m_Keys.Count; } }

        public Keyframe this[int index] { get { return m_Keys[index]; } }

        // Inserts a key in time order and gives it smooth tangents (the slope towards its
        // neighbour at either end, the mean of the two neighbouring slopes inside); the other
        // keys keep theirs. Returns the key's index, or -1 if a key at that time already exists.
        public int AddKey(float time, float value)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < time) i++;
            if (i < m_Keys.Count && m_Keys[i].time == time) return -1;
            m_Keys.Insert(i, new Keyframe(time, value));
            float slope = 0f;
            int n = m_Keys.Count;
            if (n >= 2)
            {
                if (i == 0) slope = Slope(m_Keys[0], m_Keys[1]);
                else if (i == n - 1) slope = Slope(m_Keys[n - 2], m_Keys[n - 1]);
                else slope = 0.5f * (Slope(m_Keys[i - 1], m_Keys[i]) + Slope(m_Keys[i], m_Keys[i + 1]));
            }
            m_Keys[i] = new Keyframe(time, value, slope, slope);
            return i;
        }

        private static float Slope(Keyframe a, Keyframe b)
        {
            float dt = b.time - a.time;
            return dt != 0f ? (b.value - a.value) / dt : 0f;
        }

        public void RemoveKey(int index) { m_Keys.RemoveAt(index); }

        // Cubic Hermite between the two keys around time, using the left key's out tangent and
        // the right key's in tangent; an infinite tangent holds the left value (stepped). Before
        // the first key and after the last the end values hold; an empty curve gives 0.
        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f, h10 = s3 - 2f * s2 + s, h01 = -2f * s3 + 3f * s2, h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
