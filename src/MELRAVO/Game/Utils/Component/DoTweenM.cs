/*
 * Helpers around DOTween for moving, turning and scaling objects. A lazily created single instance
 * collects transforms with target offsets and durations in three parallel lists, and PlayTweeners
 * starts a relative X or Y move for each entry. Entries stay until ClearTweeners. Separately,
 * TweenToX creates one tracked local-X tween that Play, Pause and Kill act on, beside one-shot
 * turn and pop-in scale effects.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MELRAVO.Game.Utils.Component
{
    public class DoTweenM
    {

        private static GameObject tweenGo;
        private static Tweener tweener;

        /// <summary>
        /// Index i across all three lists describes one tween; AddTweener keeps them aligned by
        /// appending to all three together.
        /// </summary>
        private List<Transform> tweenerList;
        private List<float> tagetPosList;
        private List<float> durationList;


        private static DoTweenM _instance;
        /// <summary>
        /// Created on first access; the private constructor prevents other instances.
        /// </summary>
        public static DoTweenM instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DoTweenM();
                }
                return _instance;
            }
        }

        public void ClearTweeners()
        {
            // Only forgets entries; tweens already started keep running.
            tweenerList.Clear();
            tagetPosList.Clear();
            durationList.Clear();
        }

        public void AddTweener(Transform tf, float pos, float time)
        {
            tweenerList.Add(tf);
            tagetPosList.Add(pos);
            durationList.Add(time);
        }

        public void PlayTweeners(int type)
        {
            // Entries stay after playing, so calling again adds further relative moves.
            TweenToList(tweenerList, tagetPosList, durationList, type);
        }



        public void TweenToList(List<Transform> items, List<float> posList, List<float> tiemList, int type)
        {
            Transform item;
            for (int i = 0; i < items.Count; i++)
            {
                item = items[i];
                if (item != null)
                {
                    // Type 0 moves along world X and 1 along Y; any other value starts nothing.
                    // SetRelative treats the value as an offset, so 2 on a transform at x 5 ends
                    // at 7.
                    if (type == 0)
                    {
                        item.DOMoveX(posList[i], tiemList[i], false).SetEase(Ease.InQuad).SetRelative();
                    }

                    if (type == 1)
                    {
                        item.DOMoveY(posList[i], tiemList[i], false).SetEase(Ease.InQuad).SetRelative();
                    }
                }
            }
        }

        IEnumerator ShowTweenToList(List<Transform> items, List<float> posList, List<float> tiemList, int type = 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (item != null)
                {
                    if (type == 0)
                    {
                        // From() starts the tween at posList[i] and ends it at the current local
                        // position; OutBack overshoots slightly before settling.
                        item.DOLocalMoveX(posList[i], tiemList[i], false).From().SetEase(Ease.OutBack);
                    }

                    if (type == 1)
                    {
                        item.DOLocalMoveY(posList[i], tiemList[i], false).From().SetEase(Ease.OutBack);
                    }
                }

                // Each entry starts 0.02 s after the previous one, giving a staggered entrance.
                yield return new WaitForSeconds(0.02f);

            }
        }

        private DoTweenM()
        {
            tweenerList = new List<Transform>();
            tagetPosList = new List<float>();
            durationList = new List<float>();
        }

        /// <summary>
        /// 移动物体
        /// </summary>
        /// <param name="go">物体</param>
        /// <param name="x">目标位置x的值</param>
        /// <param name="durating">时长</param>
        public static void TweenToX(GameObject go, float x, float durating,bool hasCache = false)
        {
            tweenGo = go;
            // Only one tween is tracked at a time: a new call replaces tweenGo and tweener, and
            // Play, Pause and Kill then act on the new tween.
            tweener = DOTween.To(
                () => go.transform.localPosition.x,
                v => go.transform.localPosition = new Vector3(
                    v,
                    go.transform.localPosition.y,
                    go.transform.localPosition.z),
                x, durating);
            if (hasCache)
            {
                // With auto-kill off the tween survives completion, so Play can run it again.
                tweener.SetAutoKill(false);
            }
        }

        private static float xGetter()
        {
            // Reads the local x of the tracked tweenGo; xSetter below writes it back with y and z
            // kept.
            return tweenGo.transform.localPosition.x;
        }


        private static void xSetter(float x)
        {
            tweenGo.transform.localPosition = new Vector3(
                x,
                tweenGo.transform.localPosition.y,
                tweenGo.transform.localPosition.z);
        }


        public static void Play()
        {
            // Null until the first TweenToX, so earlier calls do nothing.
            if (tweener == null)
            {
                return;
            }
            tweener.Play();
        }


        public static void Pause()
        {
            if (tweener == null)
            {
                return;
            }
            tweener.Pause();
        }

        public static void Kill()
        {
            if (tweener == null)
            {
                return;
            }
            // Passing false stops the tween without jumping to its end values.
            tweener.Kill(false);
        }


        public static void Clear()
        {
            // Kills every DOTween tween, not only the tracked one; the static tweener reference
            // stays set.
            DOTween.Clear(false);
        }



        /// <summary>
        /// 原地转身
        /// </summary>
        public static void RotateAround(GameObject go)
        {
            // Turns to 180 degrees on local Y in 0.5 s; two yoyo loops swing back, ending at the
            // start after 1 s.
            Tweener rotate = go.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f);
            rotate.SetLoops(2, LoopType.Yoyo);
            rotate.Play();
        }

        /// <summary>
        /// 弹出缩放
        /// </summary>
        public static void ScaleTween(GameObject go)
        {
            // Scale is set before activation so the object never shows at its old size; it then
            // shrinks from 1.6 to 1 over 0.5 s.
            go.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
            go.SetActive(true);
            Tweener scale = go.transform.DOScale(Vector3.one, 0.5f);
            scale.SetEase(Ease.InOutBack);
            scale.Play();
        }



    }

}
