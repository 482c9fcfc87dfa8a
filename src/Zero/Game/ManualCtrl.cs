/*
 * Builds an on-screen joystick and touch input on the first Init, then forwards input to Lua. Init
 * starts an asynchronous load of the joystick prefab, and Done, its callback, does the setup. Done
 * copies the prefab, moves its two child images into a joystick under the scene Canvas, creates an
 * EasyTouch object and hooks its static touch events. Each touch event, CastRay and RayGround call
 * a Manual.* Lua function, and Lua learns that setup finished through Manual.Done. Dispose either
 * undoes the setup or cancels the pending load, releases the loaded resource, and leaves Init able
 * to run again.
 */
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;


namespace Zero.Game
{
    /// <summary>
    /// Singleton reached through Instance; the private constructor stops other code from creating a
    /// second copy.
    /// </summary>
    public class ManualCtrl
    {
        Sprite _background;
        Sprite _thumbicon;
        /// <summary>
        /// Loaded prefab resource; its reference is held until Dispose releases it.
        /// </summary>
        ResItem _joyItem;
        EasyTouch _easyTouch;
        ETCJoystick _joyStick;
        GameObject _joystickGo;

        static ManualCtrl _instance;

        /// <summary>
        /// Set only after Done finishes building, and decides whether Dispose tears down objects or
        /// cancels the load.
        /// </summary>
        bool _inited;

        ManualCtrl()
        {

        }

        public void Init()
        {
            // A repeat Init after setup only sends the Manual.Done signal again, so Lua gets the
            // same completion call whether or not any work was needed.
            if (_inited)
            {
                LuaScriptMgr.Instance.CallLuaFunction("Manual.Done");
                return;
            }
            // The sprites are cleared so that Done reads them again from the freshly loaded
            // prefab.
            _background = null;
            _thumbicon = null;
            ResManager.Instance.LoadRes("Zero/UI/Module/JoyStick/JoyStick", Done);
        }


        void Done(LoadResult lr)
        {
            // A load that returns no item leaves the controller uninitialised and sends no
            // Manual.Done.
            if (lr.item != null)
            {
                _joyItem = lr.item;
                var r = _joyItem.res as GameObject;
                if (_background == null)
                {
                    // These sprites are read from the prefab asset itself: child 0 is the image
                    // that becomes the joystick and child 1 the one that becomes the thumb.
                    _background = r.transform.GetChild(0).GetComponent<Image>().sprite;
                }
                if (_thumbicon == null)
                {
                    _thumbicon = r.transform.GetChild(1).GetComponent<Image>().sprite;
                }
                // The asset is copied so that its children can be reparented and the copy's root
                // destroyed without touching the asset.
                r = GameObject.Instantiate(r) as GameObject;
                GameObject go = new GameObject("EasyTouch");
                _easyTouch = go.AddComponent<EasyTouch>();
                EasyTouch.SetIgnoreLayer(4);
                // These are static events, so Dispose must remove the handlers, or a later Init
                // would add a second set and Lua would get every touch twice.
                EasyTouch.On_TouchStart += TouchStart;
                EasyTouch.On_TouchDown += Touch;
                EasyTouch.On_TouchUp += TouchEnd;

                // Both children are taken before any reparenting, because moving child 0 out would
                // shift the thumb to index 0.
                _joystickGo = r.transform.GetChild(0).gameObject;
                var thumb = r.transform.GetChild(1).gameObject;

                _joystickGo.name = "JoyStickLayer";
                // SetParent keeps the world position here, while the thumb below passes false so
                // it keeps its local layout inside the joystick.
                _joystickGo.transform.SetParent(GameObject.FindObjectOfType<Canvas>().transform);
                thumb.transform.SetParent(_joystickGo.transform, false);

                // The thumb is sized 80 by 80 and the base below 130 by 130 in rect units, both
                // with their aspect preserved.
                thumb.GetComponent<Image>().preserveAspect = true;
                thumb.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 80);
                thumb.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 80);

                _joystickGo.AddComponent<CanvasGroup>();
                _joyStick = _joystickGo.AddComponent<ETCJoystick>();
                _joystickGo.GetComponent<ETCJoystick>().thumb = thumb.transform as RectTransform;
                _joystickGo.GetComponent<Image>().preserveAspect = true;
                _joystickGo.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 130);
                _joystickGo.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 130);
                _joystickGo.GetComponent<CanvasGroup>().hideFlags = HideFlags.HideInInspector;
                _joystickGo.GetComponent<CanvasRenderer>().hideFlags = HideFlags.HideInInspector;

                // The joystick starts inactive and hidden, and stays so until activated and
                // visible are changed through JoyStick.
                _joyStick.activated = false;
                _joyStick.visible = false;

                // Only the copy's empty root is left at this point; both children were moved out
                // above, so they survive the destroy.
                GameObject.DestroyImmediate(r);

                // This flag is set before Lua is notified, so an Init called from the Manual.Done
                // handler takes the early-return path.
                _inited = true;

                LuaScriptMgr.Instance.CallLuaFunction("Manual.Done");
            }
        }

        public EasyTouch easyTouch
        {
            get { return _easyTouch; }
        }

        public ETCJoystick JoyStick
        {
            get { return _joyStick; }
        }

        public GameObject JoyStickGo
        {
            get { return _joystickGo; }
        }


        #region

        public static ManualCtrl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ManualCtrl();
                }
                return _instance;
            }
        }


        public void Dispose()
        {

            // Once setup is done, the handlers are removed and the joystick is destroyed along
            // with its thumb child. Otherwise the load may still be pending, so its callback is
            // withdrawn to keep Done from building after disposal.
            if (_inited)
            {
                EasyTouch.On_TouchStart -= TouchStart;
                EasyTouch.On_TouchDown -= Touch;
                EasyTouch.On_TouchUp -= TouchEnd;

                GameObject.DestroyImmediate(_joystickGo);
                _inited = false;
            }
            else
            {
                ResManager.Instance.CancelLoadRes("Zero/UI/Module/JoyStick/JoyStick", Done);
            }

            // The resource reference is released in both cases and then cleared, so a second
            // Dispose does not release it twice.
            if (_joyItem != null)
            {
                _joyItem.ReleaseRef();
                _joyItem = null;
            }
        }



        void TouchStart(Gesture gesture)
        {
            LuaScriptMgr.Instance.CallLuaFunction("Manual.TouchStart", gesture);
        }
        void Touch(Gesture gesture)
        {
            LuaScriptMgr.Instance.CallLuaFunction("Manual.Touch", gesture);
        }
        void TouchEnd(Gesture gesture)
        {
            LuaScriptMgr.Instance.CallLuaFunction("Manual.TouchEnd", gesture);
        }

        /// <summary>
        /// Casts a sphere of radius 0.3 along the camera ray through the screen point, with no
        /// distance limit. Lua receives the point and every hit on the masked layers, which may be
        /// an empty array.
        /// </summary>
        public void CastRay(Vector2 sceenPoint,int mask)
        {
            if (Camera.main != null)
            {
                Ray ray = Camera.main.ScreenPointToRay(sceenPoint);
                RaycastHit[] hit = Physics.SphereCastAll(ray, 0.3f, float.PositiveInfinity, mask);
                LuaScriptMgr.Instance.CallLuaFunction("Manual.RayList", sceenPoint,hit);
            }
            else
            {
                XLogger.Warning("None Main Camera");
            }
        }


        /// <summary>
        /// Sends Lua only the nearest hit on the masked layers; a miss produces no call at all.
        /// </summary>
        public void RayGround(Vector2 sceenPoint,int mask)
        {
            if (Camera.main != null)
            {
                Ray ray = Camera.main.ScreenPointToRay(sceenPoint);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo, float.MaxValue, mask))
                {
                    LuaScriptMgr.Instance.CallLuaFunction("Manual.RayGround", hitInfo);
                }
            }
            else
            {
                XLogger.Warning("None Main Camera");
            }

        }

        #endregion
    }

}
