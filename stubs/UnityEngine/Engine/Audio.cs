// Stand-in for Unity's audio (engine not available): no sound is made, but playback is timed for real:
// an AudioSource plays its clip from `time` at `pitch` times normal speed and stays playing until the
// clip's length has gone by on the unscaled clock (or forever when looping). An AudioClip is a blank clip with a sample count and rate.
using System;
using System.Text;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        // A clip for WAV file data: its length comes from the headers.
        internal static AudioClip FromFile(string name, byte[] d)
        {
            int rate = 44100, ch = 2; long count = 0;
            try
            {
                if (d.Length >= 44 && Encoding.ASCII.GetString(d, 0, 4) == "RIFF" && Encoding.ASCII.GetString(d, 8, 4) == "WAVE")
                {
                    int bits = 16; int i = 12;
                    while (i + 8 <= d.Length)
                    {
                        string id = Encoding.ASCII.GetString(d, i, 4); int size = BitConverter.ToInt32(d, i + 4);
                        if (id == "fmt ") { ch = BitConverter.ToInt16(d, i + 10); rate = BitConverter.ToInt32(d, i + 12); bits = BitConverter.ToInt16(d, i + 22); }
                        else if (id == "data") { count = Math.Min(size, d.Length - i - 8) / Math.Max(1, ch * bits / 8); break; }
                        i += 8 + size + (size & 1);
                    }
                }
            }
            catch (ArgumentException) { count = 0; }
            if (rate <= 0) rate = 44100;
            return new AudioClip { name = name, samples = (int)Math.Min(count, int.MaxValue), channels = Math.Max(1, ch), frequency = rate };
        }
    }

    public class AudioSource : Behaviour
    {
        float pos, anchor, vol = 1f, rate = 1f;
        bool playing, paused, seeked;

        static float Now { get { return Time.unscaledTime; } }

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public float pitch { get { return rate; } set { Sync(); rate = value; } }
        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;

        internal override void OnCloned() { playing = paused = seeked = false; pos = 0f; }

        float Length { get { return clip != null ? clip.length : 0f; } }

        // Brings the play position up to now; a clip that is not looping ends (and rewinds) at its length.
        void Sync()
        {
            if (!playing) return;
            float len = Length;
            float p = pos + Math.Max(0f, (Now - anchor) * pitch);
            if (loop && len > 0f) p %= len;
            else if (p >= len) { playing = false; p = 0f; }
            pos = p; anchor = Now;
        }

        public bool isPlaying { get { Sync(); return playing && isActiveAndEnabled; } }
        public float time
        {
            get { Sync(); return pos; }
            set { Sync(); pos = Mathf.Clamp(value, 0f, Length); anchor = Now; seeked = true; }
        }

        public void Play()
        {
            Sync();
            if (clip == null) { Debug.LogWarning("AudioSource " + name + " has no clip to play"); return; }
            if (playing && !seeked) pos = 0f;
            if (pos >= Length && !loop) pos = 0f;
            playing = true; paused = seeked = false; anchor = Now;
        }
        public void Pause() { Sync(); if (playing) { playing = false; paused = true; } }
        public void Stop() { playing = paused = seeked = false; pos = 0f; }
    }

    public class AudioListener : Behaviour
    {
        static float vol = 1f;
        public static float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
    }
}
