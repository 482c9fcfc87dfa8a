/*
 * Holds a player's account and role ids and exposes a circular footprint from its position and
 * collision layer. It also drives the child layers: facing, scale copying, the name label and the
 * microphone icon on the UI canvas. SetIsUsing turns collision, collision detection and follow
 * movement on or off together. UpdateScale only stores the value and reports it through a
 * callback; the scale layers copy modelLayer's local scale every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using MELRAVO.Game.Base;
using MELRAVO.Game.Map;

namespace MELRAVO.Game.Role.Player
{
	public class Player : MonoBehaviour, ICircleRange
	{
		// account and role
		public static readonly int InvalidAccountID;
		
		private int _accountID;
		/// <summary>
		/// _accountID starts at 0, which is also the default value of InvalidAccountID.
		/// PlayerCollisionDetection refuses to register a player until a non-zero id is set.
		/// </summary>
		public int accountID { get { return _accountID; } }
        private int _roleID;
        public int roleID { get { return _roleID; } }
        public void SetAccountAndRoleID(int aid, int rid)
        {
            _accountID = aid;
            _roleID = rid;
        }
		
		// about move and collide
		public Transform collisionLayer;
		public Transform dirLayer;
		public Transform modelLayer;
		public Transform arrowLayer;
		public FollowMove followMove;
		public CollisionRange collisionRange;
		public PlayerCollisionDetection collisionDetection;
        /// <summary>
        /// Toggling followMove runs its OnEnable reset or stop. Toggling collisionDetection
        /// registers or unregisters this player for food checks.
        /// </summary>
        public void SetIsUsing(bool isUsing)
        {
            if (null != collisionLayer)
            {
                collisionLayer.gameObject.SetActive(isUsing);
            }
			if (null != this.collisionDetection)
			{
				this.collisionDetection.enabled = isUsing;
			}
			if (null != this.followMove)
			{
				this.followMove.enabled = isUsing;
			}
        }

		// calculate from position and radius
		private Vector2 _center = Vector2.zero;
		public Vector2 center 
		{
			get 
			{
				// Maps world x and z to the Vector2 x and y of the circle centre.
				_center.x = cachedTransform.position.x;
				_center.y = cachedTransform.position.z;
				return _center;
			}
		}

		public float radius
		{
			get
			{
				if (null != collisionLayer)
				{
					// The radius is the collision layer's x local scale, or 0 when there is no
					// collision layer.
					return collisionLayer.localScale.x;
				}
				return 0.0f;
			}
		}



        // about direction
        public void SetDir(Vector3 dir)
        {
            if (null != dirLayer)
            {
                dirLayer.transform.forward = dir;
            }
            if (null != arrowLayer)
            {
                arrowLayer.transform.forward = dir;
            }
        }

		// about self scale
		private float _scale = float.MinValue;
		/// <summary>
		/// float.MinValue marks a scale that has never been set.
		/// </summary>
		public float scale { get { return _scale; } }

		// something that should be scale with modelChange
		public List<Transform> scaleLayers = new List<Transform>();
		private bool _lockScale = false;
		public bool lockScale { get { return _lockScale; } set { _lockScale = value; } }
        public void AddScaleLayer(Transform layer)
        {
            scaleLayers.Add(layer);
        }

		public delegate void ScaleChangedHandler(Player player, float lastScale, float newScale);
		private ScaleChangedHandler _onScaleChanged = null;
		public void SetScaleChangedCallback(ScaleChangedHandler callback)
		{
			_onScaleChanged = callback;
		}
		
		// about scale change
		public void UpdateScale(float scale, bool isNotify = true, bool forceUpdate = false)
        {
			// 锁定
			if (_lockScale && !forceUpdate)
			{
				// A locked scale ignores the call unless forceUpdate is set; nothing is stored or
				// reported.
				return;
			}

			float lastScale = _scale;
			_scale = scale;
			if (isNotify && null != _onScaleChanged)
			{
                // The first call reports the new value as both old and new: a first UpdateScale(2)
                // calls back with (this, 2, 2).
                _onScaleChanged(this, float.MinValue != lastScale ? lastScale : scale, scale);
			}
        }

		private void OnUpdateScale(float scale)
		{
			for (int idx = 0; idx < scaleLayers.Count; ++idx)
			{
				scaleLayers[idx].localScale = new Vector3(scale, scale, scale);
			}
		}

		protected void Update()
		{
			for (int idx = 0; idx < scaleLayers.Count; ++idx)
			{
				// Runs every frame, so the scale layers always mirror modelLayer rather than
				// _scale.
				scaleLayers[idx].localScale = this.modelLayer.localScale;
			}
		}

		// about self's transform
		private Transform _tran = null;
		/// <summary>
		/// Cached on first access.
		/// </summary>
		public Transform cachedTransform { get { if (null == _tran) { _tran = gameObject.transform; } return _tran; } }
		// about self is visible
		private SpriteRenderer _visibleFlag = null;

        public int IsVisible()
        {
            if (null == _visibleFlag)
            {
                // The first call adds a sprite-less SpriteRenderer. Visibility is then read from
                // its isVisible and returned as 1 or 0.
                _visibleFlag = this.gameObject.AddComponent<SpriteRenderer>();
                _visibleFlag.sprite = null;
            }
            if (false == _visibleFlag.isVisible)
            {
                return 0;
            }
            return 1;
        }

		public void SetNameVisible(int isVisible)
		{
			if (null == nameTextCom)
			{
				return;
			}
			if (1 == isVisible)
			{
				if (!nameTextCom.gameObject.activeSelf)
				{
					nameTextCom.gameObject.SetActive(true);
				}
			}
			else
			{
				if (nameTextCom.gameObject.activeSelf)
				{
					nameTextCom.gameObject.SetActive(false);
				}
			}
		}

		public void UpdateName(float showNameScale, int fontSize, int isShowTeamName)
		{
			if (null == nameTextCom) 
			{ 
				return; 
			}

			// Above the scale threshold the player name is shown. Below it, the team prefix is
			// shown if requested; otherwise the label is hidden.
			if (this.scale > showNameScale)
			{
				if (nameTextCom.fontSize != fontSize)
				{
					nameTextCom.fontSize = fontSize;
				}
				CalNamePos();

				if (nameTextCom.text != playerName)
				{
					nameTextCom.text = playerName;
				}
				if (!nameTextCom.gameObject.activeSelf)
				{
					nameTextCom.gameObject.SetActive(true);
				}
			}
			else if (1 == isShowTeamName)
			{
				// The team prefix appears only while the game-define flag is false; otherwise the
				// label is hidden.
				if (!Zero.Game.Consts.GameDefine.GAME_LIVE)
				{	
					if (nameTextCom.fontSize != fontSize)
					{
						nameTextCom.fontSize = fontSize;
					}
					CalNamePos();

					if (nameTextCom.text != teamPrefix)
					{
						nameTextCom.text = teamPrefix;

						// The mic position depends on text width, so it is redone only when the
						// text changes.
						if (null != micObjCom && micObjCom.activeSelf)
						{
							CalMicPos();
						}
					}
					if (!nameTextCom.gameObject.activeSelf)
					{
						nameTextCom.gameObject.SetActive(true);
					}
				}
				else
				{
					if (nameTextCom.gameObject.activeSelf)
					{
						nameTextCom.gameObject.SetActive(false);
					}
				}
			}
			else if (nameTextCom.gameObject.activeSelf)
			{
				nameTextCom.gameObject.SetActive(false);
			}
		}

		private void CalNamePos()
		{
			Vector3 pos = this.cachedTransform.position;
			// Anchors the label half the scale ahead along world +z (scale 4 gives 2 units). The
			// point goes to screen space, then into the canvas, and is raised by half the text
			// height.
			Vector3 offset = Vector3.forward * this.scale / 2f;
			Vector3 tPos = pos + offset;
			Vector2 sPoint = RectTransformUtility.WorldToScreenPoint(GameGlobal.mainCamera, tPos); 
			RectTransformUtility.ScreenPointToLocalPointInRectangle(GameGlobal.uiCanvasRT, sPoint, GameGlobal.uiCamera, out sPoint);
			sPoint.y = sPoint.y + nameTextCom.preferredHeight / 2f;

			nameTextCom.GetComponent<RectTransform>().localPosition = sPoint;


			if (null != micObjCom && micObjCom.activeSelf)
			{
				// Font size 30 gives a mic scale of 0.6. Changes under 0.05 from the last applied
				// scale are skipped; lastNameScale starts at 0.
				float scale = nameTextCom.fontSize * 0.02f;
				if (Mathf.Abs(lastNameScale - scale) < 0.05)
				{
					return;
				}
				CalMicPos();
				micObjCom.transform.localScale = new Vector3(scale, scale, scale);
				lastNameScale = scale;
			}
		}

		private void CalMicPos()
		{
			// Places the mic 8 units beyond half the text width, for example width 100 gives x =
			// −58.
			micObjCom.transform.localPosition = new Vector3(-8f - nameTextCom.preferredWidth / 2f, 0, 0);
		}

		public string playerName = "";
		public Text nameTextCom;
		public string teamPrefix = "";
		public GameObject micObjCom;
		private float lastNameScale;
    }
}
