/*
 * Renders a role model into a square temporary RenderTexture so a RawImage can show it in the UI.
 * Each instance builds its own parent object under a shared root, placed 100 units apart along x
 * at height 10000, and an orthographic camera that draws only the UI model layer into the texture.
 * createModel makes one RoleRender on first use and reloads it on every call; PlayAnimation cycles
 * it through a small table of animation states. The texture size comes from the static mode when
 * the camera is built, so SetMode affects only cameras created later. destory releases the texture
 * and the objects.
 */
using UnityEngine;
using Zero.Game.Role;
using Zero.ZeroEngine.Game;
using UnityEngine.UI;
using Zero.Game;

namespace Zero.UI
{
    public class UTextureCamera
    {
        public enum UITC_MODE
        {
            UM_NM,
            UM_HD,
        }
        private uint index = 0;
        public RenderTexture cameraTexture;
        public GameObject cameraObj;
        GameObject Root;
        Zero.Game.Role.RoleRender model;
        GameObject parent;
        int modelId = 0;
        int job = 0;
        int weaponId = 0;
        static UITC_MODE _mode;

        /// <summary>
        /// PlayAnimation picks from this table by hitTimes modulo its length, so hitTimes 4 selects
        /// index 1, state 11.
        /// </summary>
        int[] animations = { 0, 11, 21 };
        /// <summary>
        /// Square texture side used by InitCamera; 512 until SetMode chooses 256 for any mode
        /// except UM_HD.
        /// </summary>
        static int _size = 512;

        public static void SetMode(UITC_MODE mode)
        {
            _mode = mode;
            if (_mode == UITC_MODE.UM_HD)
            {
                _size = 512;
            }
            else
            {
                _size = 256;
            }
        }

        public UTextureCamera(uint i, GameObject root)
        {
            index = i;
            Root = root;
            parent = new GameObject("model" + index);
            parent.transform.parent = Root.transform;
            // Index 3 puts this object at x = 300; the orthographic view is 3 units tall, far
            // narrower than the 100-unit spacing.
            parent.transform.position = new Vector3(100f * index, 10000f, 0.29f);
            UGUITools.SetLayer(Root, LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL));
            InitCamera();
        }

        void InitCamera()
        {
            // A 16-bit depth buffer; the RGB565 format stores no alpha channel.
            cameraTexture = RenderTexture.GetTemporary(_size, _size, 16, RenderTextureFormat.RGB565);
            cameraObj = new GameObject("model" + index + "-Camera");
            cameraObj.transform.parent = parent.transform;
            Camera cam = cameraObj.AddComponent<Camera>();
            cam.transform.localPosition = new Vector3(-0.14f, 0.29f, 0.29f);
            cam.farClipPlane = 100f;
            // An orthographic camera accepts a negative near plane, so geometry up to 100 units
            // behind it is drawn too.
            cam.nearClipPlane = -100f;
            cam.transform.rotation = Quaternion.Euler(new Vector3(13, 0f, 0f));

            cam.targetTexture = cameraTexture;
            cam.clearFlags = CameraClearFlags.SolidColor;
            // Draws only the UI model layer, which createModel also assigns to the model.
            cam.cullingMask = 1 << LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL);
            cam.depth = 3f;
            // The field of view is ignored once the camera is orthographic.
            cam.fieldOfView = 40;
            cam.orthographicSize = 1.5f;
            cam.gameObject.layer = LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL);
            cam.orthographic = true;
            cam.backgroundColor = new Color(0f, 0f, 0f, 0f);
        }

        void setModelCameraPos(int modelId)
        {
            Camera cam = cameraObj.GetComponent<Camera>();
        }

        /// <summary>
        /// The first call creates a DummyRender from RenderShelter, marks it not clearable and not
        /// grounded, and parents it 0.9 below this camera's parent. Every call then sets the model
        /// type and layer, starts loading the render data, and sets the world rotation to angle
        /// about Y.
        /// </summary>
        public RoleRender createModel(Zero.Game.RenderData rd, int modelType, float angle = 180f)
        {

            if (model == null)
            {
                Zero.Game.Role.RoleRender render = Zero.Game.RenderShelter.Instance.AddRender(RenderType.DummyRender, (ulong)0, null) as Zero.Game.Role.RoleRender;
                render._canClear = false;
                render.Ctrl.Ground = false;
                model = render;
                model.AcType = ACType.Battle;
                model.gameObject.transform.parent = parent.transform;
                model.gameObject.transform.localPosition = new Vector3(0, -0.9f, 0);
            }

            model.mgr = modelType;
            model.Layer = LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL);
            model.StartLoad(rd, false);
            model.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, angle, 0));
            return model;
        }

        /// <summary>
        /// Uses the shared material from UTextureMgr, which is null until UTextureMgr.Init has run.
        /// </summary>
        public void setTexture(RawImage texture)
        {
            texture.texture = cameraTexture;
            texture.material = UTextureMgr.Instance.mat;
        }

        public void destory()
        {
            if (model != null)
            {
                // Detached first so destroying parent below does not also destroy the render that
                // RenderShelter removes.
                model.gameObject.transform.SetParent(null);
                Zero.Game.RenderShelter.Instance.RemoveRender(model);
            }
            // The camera stops targeting the texture before the texture goes back to the temporary
            // pool.
            cameraObj.GetComponent<Camera>().targetTexture = null;
            RenderTexture.ReleaseTemporary(cameraTexture);
            GameObject.Destroy(parent);
        }

        public void SetActive(bool active)
        {
            if (null != parent)
            {
                parent.SetActive(active);
            }
        }

        public bool IsActive()
        {
            if (null != parent && parent.activeSelf)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false without animating when there is no model, the table is empty or the model
        /// is not standing. Otherwise it plays one state and schedules StopMoveAnimation after a
        /// delay of 2.
        /// </summary>
        public bool PlayAnimation(int hitTimes)
        {
            if (model == null)
            {
                return false;
            }
            int len = animations.Length;
            if (len == 0)
            {
                return false;
            }

            if( !model.isStand ) {
                return false;
            }
            int index = hitTimes % len;
            int animation = animations[index];
            // The pending StopMoveAnimation timer is cancelled before a new one is scheduled.
            vp_Timer.CancelAll("StopMoveAnimation");
            // The city-stand and walk values play the run move animation; other values are set as
            // the state directly.
            if (animation == (int)Zero.Game.Role.RoleAnimState.citystand || animation == (int)Zero.Game.Role.RoleAnimState.walk)
            {
                model.setMoveAnimation(Zero.Game.Role.MOVE_TYPE.RUN, 0.1f);
            }
            else
            {
                model.setAnimState((Zero.Game.Role.RoleAnimState)animation);
            }
            vp_Timer.In(2, StopMoveAnimation);

            return true;
        }

        /// <summary>
        /// Returns the model to city stand and the stand move type.
        /// </summary>
        void StopMoveAnimation()
        {
            if (model == null)
            {
                return;
            }
            model.setAnimState(Zero.Game.Role.RoleAnimState.citystand);
            model.setMoveAnimation(Zero.Game.Role.MOVE_TYPE.STAND, 0.1f);
        }

    }
}
