/*
 * Drives one grass object: it finds its collision, bubble-collision and model child layers, shows
 * face and halo sprites chosen by type and action, and tints them each frame. SetProtect starts a
 * two-second phase with the colliders off and a blinking face. CheckCanBeAte sets a flag that
 * makes the halo pulse. Movement runs through the attached CCMotion, which ManuallUpdate advances,
 * and the motion's stop event returns the grass to Idle. center and radius describe the grass as a
 * circle on the ground plane.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using MELRAVO.Game.Base;
using MELRAVO.Game.Role;
using Zero.ZeroEngine.Base;

namespace MELRAVO.Game.Map
{
    public class Grass : MonoBehaviour, ICircleRange
    {
        public int id;
        public float volumn;

        private CCMotion _ccMotion;
        public Transform collisionLayer;
        public Transform bubbleCollisionLayer;
        public Transform modelLayer;
        public Transform faceLayer;
        public Transform haloLayer;

        private CapsuleCollider _capCol;

        private SpriteRenderer _faceSR;
        private SpriteRenderer _haloSR;

        private GrassActionType _curActType;

        private bool _isProtect;
        private float _protectStartTime;
        /// <summary>
        /// Seconds after SetProtect during which the face blinks and both colliders stay disabled.
        /// </summary>
        private static readonly float _ProtectDuration = 2;
        private static readonly Color _BirthBeginColor = new Color(180 / 255f, 180 / 255f, 180 / 255f);
        private static readonly Color _BirthEndColor = Color.white;

        private bool _canBeAte;
        /// <summary>
        /// Dividing Time.time by 0.5 makes the halo tint go from the begin color to the end color
        /// in 0.5 s and back in another 0.5 s.
        /// </summary>
        private static readonly float _CanBeAteLoopTime = 0.5f;
        private static readonly Color _CanBeAteBeginColor = new Color(212 / 255f, 185 / 255f, 185 / 255f);
        private static readonly Color _CanBeAteEndColor = Color.white;

        /// <summary>
        /// When true, a CCMotion stop reports the position to Lua and disables the motion
        /// component.
        /// </summary>
        public bool isEffectStop = true;

        public CCMotion ccMotion
        {
            get
            {
                return _ccMotion;
            }
        }

        Vector2 _center = Vector2.zero;
        /// <summary>
        /// Projects the world position onto the ground plane: x stays x, and world z becomes y.
        /// </summary>
        public Vector2 center
        {
            get
            {
                _center.x = this.gameObject.transform.position.x;
                _center.y = this.gameObject.transform.position.z;
                return _center;
            }
        }

        /// <summary>
        /// Read from the bubble-collision layer's x scale, so SetScale changes it directly.
        /// </summary>
        public float radius
        {
            get
            {
                return bubbleCollisionLayer.transform.localScale.x;
            }
        }

        public CollisionRange collisionRange;

        public enum GrassActionType
        {
            Undef = 0,
            Idle = 1,
            Run = 2,
            Warning = 3
        }

        public enum GrassType
        {
            Type1 = 1,
            Type2 = 2
        }

        private GrassType _grassType = GrassType.Type1;

        /// <summary>
        /// Layers left unassigned are found by child name, then the collider and sprite renderers
        /// are cached. The CCMotion component must already be on the object, because its OnStop
        /// event is subscribed here. _curActType starts as Undef, so the final SetAction(Idle)
        /// passes the equality check and runs UpdateSkin, which needs the Model/Face and Model/Halo
        /// renderers.
        /// </summary>
        void Awake()
        {
            if (null == collisionLayer)
            {
                collisionLayer = transform.Find("Collision");
            }
            if (null != collisionLayer)
            {
                _capCol = collisionLayer.GetComponent<CapsuleCollider>();
            }

            if (null == modelLayer)
            {
                modelLayer = transform.Find("Model");
            }
            if (null != modelLayer)
            {
                faceLayer = modelLayer.Find("Face");
                haloLayer = modelLayer.Find("Halo");
                _faceSR = faceLayer.GetComponent<SpriteRenderer>();
                _haloSR = haloLayer.GetComponent<SpriteRenderer>();
            }

            if (null == bubbleCollisionLayer)
            {
                bubbleCollisionLayer = transform.Find("BubbleCollision");
            }

            _ccMotion = this.gameObject.GetComponent<CCMotion>();
            _ccMotion.OnStop += onStop;

            SetAction(GrassActionType.Idle);
        }

        void Update()
        {
            //npc出生保护状态
            if (_isProtect)
            {
                // Mathf.PingPong(Time.time * 4, 1) goes 0..1..0 every 0.5 s, so the face blinks
                // about four times during the two-second window.
                if (Time.time - _protectStartTime < _ProtectDuration)
                {
                    _faceSR.color = Color.Lerp(_BirthBeginColor, _BirthEndColor, Mathf.PingPong(Time.time * 4, 1));
                }
                else
                {
                    // When the window ends, the tint settles on white and the colliders that
                    // SetProtect disabled are switched back on.
                    _isProtect = false;
                    _faceSR.color = _BirthEndColor;
                    SetCollisionEnabled(true);
                }
            }

            //可被吞噬状态
            if (_haloSR.isVisible)
            {
                // The halo pulses only while the CheckCanBeAte flag is true and the renderer is
                // visible to some camera.
                if (_canBeAte)
                {
                    _haloSR.color = Color.Lerp(_CanBeAteBeginColor, _CanBeAteEndColor, Mathf.PingPong(Time.time / _CanBeAteLoopTime, 1));
                }
            }
        }

        public void SetType(GrassType grassType)
        {
            // _grassType starts at Type1, so a first SetType(Type1) does not refresh the sprites.
            if(grassType == _grassType)
            {
                return;
            }

            _grassType = grassType;
            UpdateSkin();
        }

        public void SetAction(GrassActionType action)
        {
            if(_curActType == action)
            {
                return;
            }

            _curActType = action;

            UpdateSkin();
        }

        public void SetCollisionEnabled(bool Enabled)
        {
            // Both capsule colliders are toggled together, so neither the player trigger nor the
            // bubble trigger fires while the grass is protected.
            CapsuleCollider cc = bubbleCollisionLayer.gameObject.GetComponent<CapsuleCollider>();
            cc.enabled = Enabled;

            cc = collisionLayer.gameObject.GetComponent<CapsuleCollider>();
            cc.enabled = Enabled;
        }

        public void SetProtect()
        {
            // Without a model layer the call does nothing, and the colliders and tint stay
            // unchanged.
            if (modelLayer != null)
            {
                _isProtect = true;
                _protectStartTime = Time.time;
                SetCollisionEnabled(false);
            }
        }

        public void CheckCanBeAte(int myMaxVolumn)
        {
            // Example: volumn 12.5 with myMaxVolumn 12 gives false, and with 13 gives true; an
            // equal value counts as edible.
            bool canBeAte = myMaxVolumn >= volumn;
            
            //状态未改变
            if(canBeAte == _canBeAte)
            {
                return;
            }

            _canBeAte = canBeAte;

            //不能再被吞噬
            if(!canBeAte)
            {
                // Leaving the edible state resets the halo to its untinted color, because Update
                // stops animating it.
                _haloSR.color = Color.white;
            }
        }

        public void ManuallUpdate(float deltaTime)
        {
            if (_ccMotion != null)
            {
                _ccMotion.ManualUpdate(deltaTime);
            }
        }

        public void SetScale(float curScale)
        {
            modelLayer.localScale = new Vector3(curScale, curScale, curScale);
            bubbleCollisionLayer.localScale = new Vector3(curScale, curScale, curScale);
            collisionLayer.localScale = new Vector3(curScale, curScale, curScale);
        }

        void onStop(CCMotion ccMotion)
        {
            if(isEffectStop)
            {
                // The position is multiplied by 1000 before it is passed to Lua. Disabling the
                // CCMotion afterwards keeps the motion from running until it is re-enabled.
                LuaScriptMgr.Instance.CallLuaFunction("MapControl.ReqUpdateGrassPos", id, base.gameObject.transform.position * 1000);
                ccMotion.enabled = false;
            }

            SetAction(GrassActionType.Idle);
        }

        void UpdateSkin()
        {
            ElementAtlasType atlasType = ElementAtlasType.Grass;
            switch(_grassType)
            {
                case GrassType.Type1:
                    atlasType = ElementAtlasType.Grass;
                    break;
                case GrassType.Type2:
                    atlasType = ElementAtlasType.Grass2;
                    break;
            }

            // The atlas follows the type and the face sprite name follows the action enum's name;
            // for example, Type2 with Run loads GrassFace_Run from Grass2. A missing sprite is
            // assigned as null and logged instead of throwing.
            Dictionary<string, Sprite> sprDict = ElementAtlasesMgr.Instance.GetSpriteDict((int)atlasType);
            string faceSprName = string.Format("GrassFace_{0}", _curActType);
            string haloSprName = "GrassHalo";

            Sprite faceSpr = null;
            sprDict.TryGetValue(faceSprName, out faceSpr);
            _faceSR.sprite = faceSpr;

            Sprite haloSpr = null;
            sprDict.TryGetValue(haloSprName, out haloSpr);
            _haloSR.sprite = haloSpr;

            if(null == faceSpr || null == haloSpr)
            {
                XLogger.Error("GrassID: {0}, _grassType: {1}, _curActType: {2}, faceSpr: {3}, haloSpr: {4}", id, _grassType, _curActType, faceSpr, haloSpr);
            }
        }
    }
}
