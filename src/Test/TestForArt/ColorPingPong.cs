/*
 * Cycles a SpriteRenderer's color from "from" to "to" and back, one leg every "time" seconds, and
 * falls back to the first SpriteRenderer in the hierarchy when none is assigned.
 */
using UnityEngine;

namespace Test.TestForArt
{
    /// <summary>
    /// 颜色往复变化
    /// </summary>
    public class ColorPingPong : MonoBehaviour
    {
        #region Public Member

        public SpriteRenderer spriteRenderer;
        public Color from = Color.white;
        public Color to = Color.white;
        public float time = 1f;

        #endregion
        #region Life Cycle
        void Start ()
        {
            if ( null == spriteRenderer )
            {
                // GetComponentsInChildren includes this object itself, so its own renderer is
                // chosen first if it has one.
                SpriteRenderer[] arr = gameObject.GetComponentsInChildren<SpriteRenderer>();
                if ( null != arr && arr.Length > 0 )
                {
                    spriteRenderer = arr[0];
                }
            }
        }
	
        void Update ()
        {
            // A zero or negative time would divide by zero or reverse the cycle, so the color is
            // left unchanged.
            if ( null == spriteRenderer || time <= 0 )
                return;
            // Example: with time 2 and Time.time 3, PingPong(1.5, 1) gives 0.5, the midpoint
            // between the colors.
            spriteRenderer.color = Color.Lerp(from, to, Mathf.PingPong(Time.time / time, 1.0f));
        }
        #endregion
    }
}
