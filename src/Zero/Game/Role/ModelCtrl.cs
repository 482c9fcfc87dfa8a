/*
 * Loads a model and a material through ResManager, builds the model under _br.oneGameObject once
 * both have arrived, and applies the body renderer's shininess values each frame. StartLoad
 * requests both resources at once. ModelOK and matOK store their items in either order, and
 * TotalOK builds only after the second one lands, then calls _br.OnFinishLoad and the model
 * callback with _br.UID. SetModel adopts a ready object instead, and Dispose cancels loads in
 * flight, releases both resource references and destroys the model.
 */
using System;
using UnityEngine;
using Zero.ZeroEngine.Base;

namespace Zero.Game.Role
{
    public class ModelCtrl
    {
        private BaseRender _br;
        
        /// <summary>
        /// _loading is true from StartLoad until the build or Cancel; it gates TotalOK and tells
        /// Cancel whether requests are open.
        /// </summary>
        private bool _loading;
        private bool _done;
        private string _modelPath;

        private bool _modelOK;
        private ResItem _modelItem;
        private GameObject _model;
       

        private string _matPath;
        private bool _matOK;
        private ResItem _matItem;
        private Material _mat;
      

        private Action<ulong> _modelCallBack = null;

        private float _scale = 1;

        public ModelCtrl(BaseRender br)
        {
            _br = br;
            _done = false;
        }

        public bool Done
        {
            get
            {
                return _done;
            }
        }

        private GameObject _body;
        private Vector3 modelOrgScale = Vector3.one; 
        /// <summary>
        /// Looks up the child named "body" on first use and caches it.
        /// </summary>
        public GameObject Body
        {
            get
            {
                if (_body == null)
                {
                    _body = _model.transform.Find("body").gameObject;
                }
                return _body;
            }
            set
            {
                _body = value;
            }
        }



        public GameObject getModel()
        {
            return _model;
        }

        /// <summary>
        /// Takes an existing object in place of loading: earlier state is released, every flag is
        /// set as loaded, and the object is placed at the origin of _br.oneGameObject with scale
        /// _scale.
        /// </summary>
        public void SetModel(GameObject model)
        {
            Dispose();

            _model = model;

            _done = true;
            _loading = false;
            _matOK = true;
            _modelOK = true;

            _model.transform.parent = _br.oneGameObject.transform;
            _model.transform.localPosition = Vector3.zero;

            _model.transform.localScale = modelOrgScale * _scale;

            _model.transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Any earlier load or model is dropped through Dispose first. Both paths are required;
        /// without them a warning is logged and _br.LogicStay reports the failure.
        /// </summary>
        public void StartLoad(RenderData RD)
        {
            Dispose();

            _modelPath = RD.ModelPath;
            _matPath = RD.MatPath;
            _modelCallBack = RD.ModelCallBack;
            if (_br != null && _modelPath != null && _matPath != null)
            {
                _modelOK = false;
                _matOK = false;
                _loading = true;
                ResManager.Instance.LoadRes(_modelPath, ModelOK);
                ResManager.Instance.LoadRes(_matPath, matOK);
            }
            else
            {
                XLogger.Warning("Model配置信息不足，无法加载");
                _br.LogicStay();
            }
        }

        /// <summary>
        /// Destroys any model object still present and only stores the item; the object itself is
        /// built later in TotalOK. A failed load is logged and reported through _br.LogicStay.
        /// </summary>
        private void ModelOK(LoadResult lr)
        {
            if (lr.item != null)
            {
                _modelItem = lr.item;
                if (_model != null)
                {
                    UnityEngine.Object.DestroyImmediate(_model);
                }
                _model = null;
                _modelOK = true;
                TotalOK();
            }
            else
            {
                XLogger.Error("加载 {0}:Model失败",_br.ObName);
                _br.LogicStay();
            }

        }

        private void matOK(LoadResult lr)
        {
            if (lr.item != null)
            {
                _matItem = lr.item;
                _mat = _matItem.res as Material;

                _matOK = true;
                TotalOK();
            }
            else
            {
                XLogger.Error("加载 {0}:mature失败", _br.ObName);
                _br.LogicStay();
            }
        }

        /// <summary>
        /// Runs after each resource arrives and goes on only when both are in and loading is still
        /// open. Clearing _loading first keeps a second call from building twice.
        /// </summary>
        private void TotalOK()
        {
            if (!_loading || !_modelOK || !_matOK)
            {
                return;
            }

            _loading = false;

            _model = UnityEngine.Object.Instantiate(_modelItem.res) as GameObject;

            _model.transform.parent = _br.oneGameObject.transform;
            _model.transform.localPosition = Vector3.zero;

            _model.transform.localScale = modelOrgScale * _scale;

            _model.transform.localRotation = Quaternion.identity;

            Renderer rend = Body.GetComponent<Renderer>();
            // The renderer gets a new Material copied from the loaded one, so the SetFloat calls
            // in UpdateState change this copy and not the shared asset.
            rend.sharedMaterial = new Material(_mat);
            rend.sharedMaterial.mainTexture = _mat.mainTexture;//改变贴图
            SetState(false);

            if (_br != null)
            {
                _done = true;
                _br.OnFinishLoad();

                if (_modelCallBack != null)
                {
                    _modelCallBack(_br.UID);
                }
            }
            else
            {
                XLogger.Error("ModelCtrl 没有 Render");
            }
        }


        /// <summary>
        /// Load requests are withdrawn only while loading is still open.
        /// </summary>
        public void Cancel()
        {
            if (_loading)
            {
                ResManager.Instance.CancelLoadRes(_modelPath, ModelOK);
                ResManager.Instance.CancelLoadRes(_matPath, matOK);
            }
            _loading = false;
        }

        /// <summary>
        /// Releases each held resource reference once and destroys the built object; Done goes back
        /// to false.
        /// </summary>
        private void UnInstal()
        {
            if (_modelItem != null)
            {
                _modelItem.ReleaseRef();
                _modelItem = null;
            }

            if (_matItem != null)
            {
                _matItem.ReleaseRef();
                _matItem = null;
            }

            if (_model != null)
            {
                UnityEngine.Object.DestroyImmediate(_model);
            }
            _model = null;
            _mat = null;

            _done = false;
        }

        public void Update(float elapsedTime)
        {
            UpdateState();
        }

        public void Dispose()
        {
            Cancel();
            UnInstal();
        }

        private float _Shininess = 0.01168689f;
        private float _SpecIntensity = 3f;
       

        /// <summary>
        /// true sets shininess to 0 and false restores 0.01168689, while spec intensity stays 3 in
        /// both cases. The values reach the material in UpdateState.
        /// </summary>
        public void SetState(bool state)//false 有效 true 褪去
        {
            if (state)
            {
                _Shininess = 0f;
                _SpecIntensity = 3f;
            }
            else
            {
                _Shininess = 0.01168689f;
                _SpecIntensity = 3f;
            }
        }

        /// <summary>
        /// Once the model is done, writes the current values to the body material each frame.
        /// </summary>
        private void UpdateState()
        {
            if (Done)
            {
                Renderer rend = Body.GetComponent<Renderer>();
                rend.sharedMaterial.SetFloat("_Shininess", _Shininess);
                rend.sharedMaterial.SetFloat("_SpecIntensity", _SpecIntensity);
            }         
        }
    }
}
