using System.Collections.Generic;
using UnityEngine;

namespace MELRAVO.Game.Utils
{
    /// <summary>
    /// A smoothed frame time for movement: once Init has switched it on, the mean of the last
    /// sampleTimes frame times; before that, the frame time itself. The sample list grows to
    /// sampleTimes * sampleListLenRatio entries before the old ones are dropped in one go.
    /// </summary>
    public class SmoothDTMgr
    {
        public static readonly SmoothDTMgr instance = new SmoothDTMgr();

        public int sampleTimes = 5;
        public int sampleListLenRatio = 4;

        private bool _enabled;
        private float _smoothDeltaTime;
        private readonly List<float> _samples = new List<float>();

        public float smoothDeltaTime
        {
            get { return _enabled ? _smoothDeltaTime : Time.deltaTime; }
        }

        public void Init()
        {
            _enabled = true;
            _samples.Clear();
            _smoothDeltaTime = Time.deltaTime;
        }

        public void Update()
        {
            if (!_enabled)
            {
                return;
            }
            int count = Mathf.Max(1, sampleTimes);
            _samples.Add(Time.deltaTime);
            if (_samples.Count > count * Mathf.Max(1, sampleListLenRatio))
            {
                _samples.RemoveRange(0, _samples.Count - count);
            }
            int n = Mathf.Min(count, _samples.Count);
            float sum = 0f;
            for (int i = _samples.Count - n; i < _samples.Count; ++i)
            {
                sum += _samples[i];
            }
            _smoothDeltaTime = sum / n;
        }
    }
}
