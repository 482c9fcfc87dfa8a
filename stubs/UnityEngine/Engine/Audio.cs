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

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = Math.Max(0, lengthSamples), channels = channels, frequency = frequency };
        }

        // A clip for sound file data: the length comes from the WAV or Ogg Vorbis headers, or for MP3 from the bit rate.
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
                else if (d.Length >= 58 && Encoding.ASCII.GetString(d, 0, 4) == "OggS")
                {
                    ch = d[39]; rate = BitConverter.ToInt32(d, 40);
                    for (int i = d.Length - 14; i >= 0; i--)
                        if (d[i] == 'O' && d[i + 1] == 'g' && d[i + 2] == 'g' && d[i + 3] == 'S') { count = BitConverter.ToInt64(d, i + 6); break; }
                }
                else
                {
                    int i = 0;
                    if (d.Length > 10 && d[0] == 'I' && d[1] == 'D' && d[2] == '3') i = 10 + ((d[6] << 21) | (d[7] << 14) | (d[8] << 7) | d[9]);
                    for (; i + 4 < d.Length; i++)
                        if (d[i] == 0xFF && (d[i + 1] & 0xE0) == 0xE0)
                        {
                            int[] kbps = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };
                            int[] rates = { 44100, 48000, 32000, 0 };
                            int br = kbps[(d[i + 2] >> 4) & 15]; rate = rates[(d[i + 2] >> 2) & 3];
                            ch = ((d[i + 3] >> 6) & 3) == 3 ? 1 : 2;
                            if (br > 0 && rate > 0) count = (long)((d.Length - i) * 8.0 / (br * 1000.0) * rate);
                            break;
                        }
                }
            }
            catch (ArgumentException) { count = 0; }
            if (rate <= 0) rate = 44100;
            return Create(name, (int)Math.Min(count, int.MaxValue), Math.Max(1, ch), rate, false);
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
