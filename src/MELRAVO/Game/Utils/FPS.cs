/*
 * Shows the frame rate in a Text, refreshed about twice a second from frames counted against real
 * time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MELRAVO.Game.Utils
{
    public class FPS : MonoBehaviour
    {
        private static readonly float _UpdateInterval = 0.5f;

        public Text textCtrl;

        int _frame = 0;
        float _lastUpdateTime = 0;

        void OnEnable()
        {
            _frame = 0;
            // Reset so the first reading covers only the time since enabling.
            _lastUpdateTime = Time.realtimeSinceStartup;
        }
        

        void Update()
        {
            // Frames counted while textCtrl is null fold into the next reading, which averages
            // over the whole span since the last one.
            _frame++;

            if (null == textCtrl)
            {
                return;
            }

            // Real time is used so the reading ignores Time.timeScale.
            float time = Time.realtimeSinceStartup;
            if (time - _lastUpdateTime >= _UpdateInterval)
            {
                // Example: 30 frames over 0.5 s give 60, shown as "FPS:60.00".
                float f = (float)_frame / (time - _lastUpdateTime);
                textCtrl.text = System.String.Format("FPS:{0:N2}",  f);

                _lastUpdateTime = time;
                _frame = 0;
            }
        }


    }
}
