/*
 * Exposes DOTween tweens to Lua. DOTweenLua offers static factories that take getter and setter
 * delegates typed per value kind, with numbers and durations as double. Each factory narrows them
 * to float, builds a DOTween tween whose callbacks call those delegates, and wraps the result in a
 * TweenLua. TweenLua keeps that one tween and forwards each control call or query to it, so all
 * its methods act on the same tween until it is killed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Zero.ZeroEngine.Lua
{
    public class TweenLua
    {

        /// <summary>
        /// The wrapped tween that every method forwards to.
        /// </summary>
        private Tween _tween;

        public TweenLua(Tween tween)
        { 
            _tween = tween;
        }

        public void Play()
        {
            _tween.Play();
        }

        public void Restart()
        {
            // Passing true makes the restart include the tween's delay.
            _tween.Restart(true);
        }

        public void PlayForward() {
            _tween.PlayForward();
        }
 
        public void PlayBackwards()
        {
            _tween.PlayBackwards();
        }

        public void Pause()
        {
           _tween.Pause();
        }
        
        public bool IsActive()
        {
            return _tween.IsActive();
        }
        
        public bool IsPlaying()
        {
            return _tween.IsPlaying();
        }

        public bool IsComplete()
        {
            return _tween.IsComplete();
        }       

        public void Kill(bool compelte)
        {
            // With true the tween jumps to its end state before being killed.
            _tween.Kill(compelte);
        }

        public void OnComplete(TweenCallback callBack)
        {
            _tween.OnComplete(callBack);
        }

        public void SetEase(Ease easeType)
        {
            _tween.SetEase(easeType);
        }

    }


    /// <summary>
    /// Deriving from DOTween makes its inherited static members reachable through this type too.
    /// Each getter and setter pair below is a named delegate type per value kind; the double
    /// versions carry plain numbers, which the factories convert to and from float.
    /// </summary>
    public class DOTweenLua : DG.Tweening.DOTween
    {

	    /**
	     * 自定义参数 set get
	     */

		//--Getter

        public delegate double DOGetter();

        public delegate Vector2 DOGetterVector2();

        public delegate Vector3 DOGetterVector3();

        public delegate Vector4 DOGetterVector4();

        public delegate Quaternion DOGetterQuaternion();

        public delegate Rect DOGetterRect();

        public delegate RectOffset DOGetterRectOffset();

        public delegate Color DOGetterColor();

        public delegate string DOGetterStr();
		//--Setter

        public delegate void DOSetter(double value);

        public delegate void DOSetterVector2(Vector2 value);

        public delegate void DOSetterVector3(Vector3 value);

        public delegate void DOSetterVector4(Vector4 value);

        public delegate void DOSetterQuaternion(Quaternion value);

        public delegate void DOSetterRectOffset(RectOffset value);

        public delegate void DOSetterRect(Rect value);

        public delegate void DOSetterColor(Color value);

        public delegate void DOSetterStr(string value);



        public static TweenLua ToGetSet(DOGetter getter, DOSetter setter, double endValue, double durating)
        {
            // The getter supplies the start value as a double narrowed to float, and each float
            // step is widened back for the setter, so precision beyond float is lost.
            Tween tween = DOTween.To(
            () => (float)getter(),
            (float value) => {
                setter(value);
            },
            (float)endValue,
            (float)durating);

            return new TweenLua(tween);

        }

        public static TweenLua ToSet(DOSetter setter, double startValue, double endValue, double durating)
        {
            // With no getter, the tween runs from startValue to endValue whatever the target's
            // current value is.
            Tween tween = DOTween.To(
            (float value) => {
                setter(value);
            },
            (float)startValue,
            (float)endValue,
            (float)durating);

            return new TweenLua(tween);
        }

        public static TweenLua ToRectOffset(DOGetterRectOffset getter, DOSetterRectOffset setter, RectOffset endValue, double durating)
        {
            Tween tween = DOTween.To(
            () => getter(),
            (RectOffset value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToRect(DOGetterRect getter, DOSetterRect setter, Rect endValue, double durating)
        {
            Tween tween = DOTween.To(
            () => getter(),
            (Rect value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToColor(DOGetterColor getter, DOSetterColor setter, Color endValue, double durating)
        {
            Tween tween = DOTween.To(
            () => getter(),
            (Color value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToColor2(Graphic graphic, Color endValue, double durating)
        {
            Tween tween = DOTween.To(
            () => graphic.color,
            (Color value) => {
                // Reads and writes Graphic.color directly, so a UI color fade needs no delegates.
                graphic.color = value;
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToQuaternion(DOGetterQuaternion getter, DOSetterQuaternion setter, Vector3 endValue, double durating)
        {
            // The end value is given as Euler angles in degrees, while getter and setter work in
            // quaternions.
            Tween tween = DOTween.To(
            () => getter(),
            (Quaternion value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToVector4(DOGetterVector4 getter, DOSetterVector4 setter, Vector4 endValue, double durating)
        {
            Tween tween = DOTween.To(
            () => getter(),
            (Vector4 value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToVector3(DOGetterVector3 getter, DOSetterVector3 setter, Vector3 endValue, double durating)
        {
            Tween tween = DOTween.To(
            () => getter(),
            (Vector3 value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToVector2(DOGetterVector2 getter, DOSetterVector2 setter, Vector2 endValue, double durating)
        {
            Tween tween = DOTween.To(
            () => getter(),
            (Vector2 value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToStr(DOGetterStr getter, DOSetterStr setter, string endValue, double durating)
        {
            // The string changes character by character from the getter's text toward endValue.
            Tween tween = DOTween.To(
            () => getter(),
            (string value) => {
                setter(value);
            },
            endValue,
            (float)durating);
            return new TweenLua(tween);
        }

        public static TweenLua ToArray(DOGetterVector3 getter, DOSetterVector3 setter,
            Vector3[] endValue, double[] durating)
        {
            // durating pairs with endValue by index; each entry is narrowed to float, and
            // DOTween.ToArray spends it on the segment to that waypoint, in order.
            float[] durations = new float[durating.Length];
            for (int i = 0; i < durating.Length; i++)
                durations[i] = (float)durating[i];

            Tween tween = DOTween.ToArray(
            () => getter(),
            (Vector3 value) => {
                setter(value);
            }, endValue, durations);
            return new TweenLua(tween);
        }

        public static TweenLua ToAxis(DOGetterVector3 getter, DOSetterVector3 setter,
            double endValue, double durating, AxisConstraint ax)
        {
            // Only the component selected by ax moves toward endValue; the other two keep the
            // getter's values.
            Tween tween = DOTween.ToAxis(
            () => getter(),
            (Vector3 value) => {
                setter(value);
            },
            (float)endValue,
            (float)durating,
            ax);
            return new TweenLua(tween);
        }
    }

}
