/*
 * Plays a uniform scale animation from an AnimationCurve, rewriting the curve's first and last
 * keys to the requested start and target scales. SetTweenScaleStart starts it. Update then samples
 * the curve by elapsed time until the last key, and afterwards sets the target scale and calls
 * onReset.
 */
using UnityEngine;

/// <summary>
/// Tween the object's local scale.
/// </summary>
public class TweenScale : MonoBehaviour
{
    public delegate void ResetHandle(GameObject go);
    public AnimationCurve animCurve;
    public float endTime = 0.3f;
    private Vector3 _scale = Vector3.one;
    private Vector3 _defaultScale = Vector3.one;

    float _targetScale;
    float _startScale;
    float _startTime;

    public ResetHandle onReset ;

    bool isTweenScaleStop = true;
    /// <summary>
    /// 起始尺寸 ，目标尺寸，动画时间
    /// </summary>
    public void SetTweenScaleStart(float startScale, float targetScale, float et = 0.3f)
    {
        _startTime = Time.time;
        _startScale = startScale;
        _targetScale = targetScale;
        endTime = et;

        // With two or more keys, the inner keys and the last key's time are kept, so duration
        // comes from the curve, not from et. With fewer keys, a fresh two-key curve lasting et
        // seconds is built.
        if (animCurve.length >= 2)
        {
                  
            // Removing key 0 shifts the indices, so the last index is read afresh below.
            animCurve.RemoveKey(0);
            animCurve.AddKey(0, startScale);
           
            // Example: keys at 0, 0.1 and 0.3 with start 1 and target 2 become (0,1), the
            // unchanged 0.1 key, and (0.3,2).
            var t = animCurve[animCurve.length - 1].time;
            animCurve.RemoveKey(animCurve.length - 1);
            animCurve.AddKey(t, targetScale);
        }
        else
        {
            animCurve = new AnimationCurve();
            animCurve.AddKey(0, startScale);
            animCurve.AddKey(endTime, targetScale);
        }
        isTweenScaleStop = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isTweenScaleStop)
        {
            // The tween's duration is the time of the curve's last key.
            if (Time.time - _startTime <= animCurve[animCurve.length - 1].time)
            {
                _scale = animCurve.Evaluate(Time.time - _startTime) * Vector3.one;
                gameObject.transform.localScale = _scale;
            }
            else
            {
                isTweenScaleStop = true;
                // Snaps to the exact target, since the last sampled frame may fall short of it.
                gameObject.transform.localScale = _targetScale * Vector3.one;
                if (onReset != null)
                {
                    onReset(gameObject);
                }
            }
        }
    }
}
