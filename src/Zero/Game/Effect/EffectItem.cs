/*
 * Owns one loaded effect. It has a root GameObject named Effect_ plus uid, created at scene root,
 * with a child One that receives the instantiated prefab. StartLoad releases whatever was loaded
 * or pending, then asks ResManager for the path with EffectOK as the callback. EffectOK
 * instantiates the resource under One and resets its local transform. Cancel drops a pending
 * request, UnInstal releases the resource reference and destroys the instance, and Dispose does
 * both in that order.
 */
using System;
using UnityEngine;
using Zero;
using Zero.ZeroEngine;
using Zero.ZeroEngine.Base;

namespace Zero.Game.Effect
{
    /// <summary>
    /// 特效文件分离出 美术使用特效时，主要功能是 为了 美术与游戏内部编写除了 unsaved 功能的 编写人员 松耦合;
    /// 不需要知道设计的逻辑信息
    /// </summary>
    public class EffectItem
    {
        private ulong _uid; //使用moudule的uid
        private GameObject _oneGameObject = null;
        private GameObject _gameObject = null;
        protected Vector3 _pos = Vector3.zero;

        private string _effectPath;
        private ResItem _effectItem; //特效的内存数据
        private GameObject _effect; //特效控制产生对象

        /// <summary>
        /// _inLoad marks a pending request for Cancel, and _effectOk marks an installed effect for
        /// UnInstal.
        /// </summary>
        private bool _inLoad;
        private bool _effectOk;

        public EffectItem(ulong uid)
        {
            _uid = uid;
            _effectPath = null;
            _effectItem = null;
            _effect = null;
            _inLoad = false;
            _effectOk = false;
            _gameObject = new GameObject("Effect_" + uid);
            _gameObject.transform.localScale = Vector3.one;
            _gameObject.transform.localRotation = Quaternion.identity;

            _oneGameObject = new GameObject("One");
            _oneGameObject.transform.SetParent(_gameObject.transform);
            _oneGameObject.transform.localScale = Vector3.one;
            _oneGameObject.transform.localRotation = Quaternion.identity;
        }
        public EffectItem(ulong uid, string path)
            : this( uid)
        {
            // Loading starts during construction, and EffectOK runs whenever ResManager delivers
            // the result.
            StartLoad(path);
        }
        public EffectItem(ulong uid, string path, Vector3 offset)
            : this( uid, path)
        {
            // Set after StartLoad, but the effect attaches under One whenever it arrives, so it
            // follows the root to this position.
            _gameObject.transform.position = offset;
        }

        public Vector3 Pos
        {
            get
            {
                if (gameObject)
                {
                    _pos = gameObject.transform.position;
                }
                return _pos;
            }

            set
            {
                _pos = value;
                if (gameObject)
                {
                    gameObject.transform.position = value;
                }
            }
        }


        public ulong uid
        {
            get { return _uid; }
        }

        public GameObject oneGameObject
        {
            get { return _oneGameObject; }
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public void StartLoad(string path)
        {
            // Clears the previous request and instance first, so calling StartLoad again replaces
            // the effect. A null or empty path leaves the item empty.
            Dispose();
            _effectOk = false;
            if (!string.IsNullOrEmpty(path))
            {
                _effectPath = path;
                _inLoad = true;
                ResManager.Instance.LoadRes(_effectPath, EffectOK, null, LoadPriority.Normal);
            }

        }

        public void EffectOK(LoadResult lr)
        {
            // When the result has no item, nothing is installed and _inLoad keeps its value.
            if (lr.item != null)
            {
                _effectOk = true;
                _effectItem = lr.item;

                _inLoad = false;

                // The instance is a copy, and _effectItem keeps the resource referenced until
                // UnInstal calls ReleaseRef.
                _effect = UnityEngine.Object.Instantiate(_effectItem.res) as GameObject;


                _effect.transform.SetParent(oneGameObject.transform);
                // 这里设置成0的原因是有可能设计美术做了断层定位
                // 可能用到es3d里自动带的位移数据
                _effect.transform.localPosition = Vector3.zero;

                _effect.transform.localRotation = Quaternion.identity;
                // 这里设置成1的原因是有可能设计美术做了断层定位
                // 可能用到es3d里自动带的位移数据
                _effect.transform.localScale = Vector3.one;
            }
        }

        public void Cancel()
        {
            if (_inLoad)
            {
                // The same path and callback used in StartLoad identify the request to cancel.
                ResManager.Instance.CancelLoadRes(_effectPath, EffectOK);
                _inLoad = false;
            }
        }

        public void UnInstal()
        {
            if (_effectOk)
            {
                if (_effectItem != null)
                {
                    _effectItem.ReleaseRef();
                    _effectItem = null;
                }

                if (_effect != null)
                {
                    // DestroyImmediate removes the instance at once rather than at the end of the
                    // frame.
                    UnityEngine.Object.DestroyImmediate(_effect);
                    _effect = null;
                }
            }
            _effectOk = false;
        }

        public void Dispose()
        {
            Cancel();
            UnInstal();
        }
    }
}
