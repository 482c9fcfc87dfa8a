/*
 * Moves one object toward another over duration seconds, then switches itself off and reports
 * through onDisappear. SetTweenPosition starts a move only while the component is disabled, so
 * calls during a running move are ignored.
 */
using UnityEngine;

public class TweenPosition : MonoBehaviour {
    public delegate void DisappearHandle(GameObject go);
    public float duration = 0.5f;

    private GameObject startGO;
    private GameObject targetGO;

    /// <summary>
    /// The start position is captured once, so the lerp runs from a fixed origin.
    /// </summary>
    private Vector3 DefaultPosition = Vector3.zero;
    float _startTime;

    public DisappearHandle onDisappear;

    void Awake()
    {
        // It stays idle until SetTweenPosition turns it on, also when that call comes in the
        // frame the component was added.
        if (null == targetGO) this.enabled = false;
    }
    public void SetTweenPosition(GameObject sObj, GameObject tObj)
    {
        if (!this.enabled)
        {
            this.enabled = true;
            _startTime = Time.time;
            DefaultPosition = sObj.transform.position;
            startGO = sObj;
            targetGO = tObj;
        }
    }

    void Update () {
        if (Time.time - _startTime < duration && targetGO != null)
        {
            // The target's position is read each frame, so the move follows a moving target.
            // Example: with duration 0.5, after 0.25 s the object sits halfway.
            startGO.transform.position = Vector3.Lerp(DefaultPosition, targetGO.transform.position, (Time.time - _startTime) / duration);
        }
        else
        {
            // Ends when time is up or the target is gone. The object is not snapped onto the
            // target, so it may stop just short of it.
            this.enabled = false;
            if (onDisappear != null)
            {
                // Passes the moved object, not the target.
                onDisappear(startGO);
            }
        }
	}
}
