/*
 * Wraps a ModelCtrl as a BaseRender whose only shape is a sphere collider of radius 2 on the
 * render's game object; Radius and Height both read and write that radius. Loading, per-frame
 * updates and disposal are passed on to the ModelCtrl, and the render counts as loaded only after
 * ModelCtrl reports Done.
 */
using UnityEngine;
using Zero.Game;

namespace Zero.Game.Role
{
    public class ModelRender : BaseRender
    {
        private SphereCollider _sc;
        private ModelCtrl _modelCtrl;


        public ModelRender(ulong uid)
            : base(uid, "MR", RenderType.ModelRender)
        {
            _modelCtrl = new ModelCtrl(this);

            _sc = gameObject.AddComponent<SphereCollider>();
            _sc.radius = 2f;
        }

        public override float Radius
        {
            get
            {
                return _sc.radius;
            }
            set
            {
                _sc.radius = value;
            }
        }

        public override float Height
        {
            get
            {
                return _sc.radius;
            }
            set
            {
                _sc.radius = value;
            }
        }

        /// <summary>
        /// Releases the model resources before destroying the game object, then marks the render
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            _modelCtrl.Dispose();
            _modelCtrl = null;
            if (gameObject != null)
            {
                UnityEngine.Object.DestroyImmediate(gameObject);
            }

            isDispose = true;
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
            _modelCtrl.Update(elapsedTime);
        }

        /// <summary>
        /// A null RD keeps the previous render data and starts no load. A call that is not a reload
        /// resets the retry counter.
        /// </summary>
        public override void StartLoad(RenderData RD, bool reload = false)
        {
            isDispose = false;

            if (RD != null)
            {
                _rd = RD;
                _modelCtrl.StartLoad(RD);
            }
            if (!reload)
            {
                _reloadTime = 0;
            }
        }

        /// <summary>
        /// Retries while the counter is not above loadtime. With loadtime 0, the first call passes
        /// and raises the counter to 1, and later calls return.
        /// </summary>
        public override void ReLoad(int loadtime = 0)
        {
            if (_reloadTime > loadtime)
            {
                return;
            }

            _reloadTime++;
            StartLoad(_rd, true);
        }

        /// <summary>
        /// tell reports the failed load to RenderShelter; otherwise the pending loads are
        /// cancelled.
        /// </summary>
        public override void LogicStay(bool tell = true)
        {
            if (tell)
            {
                RenderShelter.Instance.LoadError(this);
            }
            else
            {
                _modelCtrl.Cancel();
            }
        }

        /// <summary>
        /// Ignored until ModelCtrl is done, so the base completion and _isLoad happen only after
        /// the model is built.
        /// </summary>
        public override void OnFinishLoad()
        {
            if (!_modelCtrl.Done)
            {
                return;
            }

            base.OnFinishLoad();
            _isLoad = true;
        }
    }
}
