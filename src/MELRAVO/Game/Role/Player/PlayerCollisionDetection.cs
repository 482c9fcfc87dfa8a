/*
 * Handles trigger contacts of one player with other players and bubbles, passing confirmed hits to
 * Lua handlers. It also runs a shared food pass, once per frame for all players. OnEnable and
 * OnDisable add or remove this instance in a static map grouped by account id. The first Update in
 * a frame scans every account's players against the food zones. That pass marks, tweens or removes
 * eaten food, and batches food id to role id reports that are sent to Lua once 0.2 s have passed
 * since the first entry.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using Zero.Game.Consts;
using Zero.ZeroEngine.Base;
using MELRAVO.Game.Base;
using MELRAVO.Game.Map;
using MELRAVO.Game.Prop;
using MELRAVO.Game.Utils;
using MELRAVO.Game.Role;

namespace MELRAVO.Game.Role.Player
{
	public class PlayerCollisionDetection : MonoBehaviour 
	{
		// player self
		public Player player;

		// collidePlayer system 
		private Dictionary<GameObject, bool> _triggerTargetDict = new Dictionary<GameObject, bool>();
		/// <summary>
		/// Per-instance map from the other player's collider object to its Player, kept while the
		/// triggers overlap.
		/// </summary>
		private Dictionary<GameObject, Player> _collidePlayerDict = new Dictionary<GameObject, Player>();
		/// <summary>
		/// Number of stay callbacks skipped between precise player checks. The counter is shared by
		/// all overlapped players of this instance.
		/// </summary>
		public int playerCheckFreq;
		private int _playerCheckCnt = 0;
		public int DEBUG_collideTargetID;

		#region 帧数同步 Food 处理（所有玩家共用）
		// 帧数同步报送系统参数
		private static float foodReportDuration = 0.2f;
		/// <summary>
		/// Time of the first entry in the current report batch.
		/// </summary>
		private static float foodReportStartTime = 0.0f;
		/// <summary>
		/// Food id mapped to the role id of the first player recorded as eating it.
		/// </summary>
		private static Dictionary<int, int> foodReportDic = new Dictionary<int, int>();
		// 碰撞对象缓存
		private static Dictionary<int, Dictionary<PlayerCollisionDetection, Player>> _allCollidePlayerDict = new Dictionary<int, Dictionary<PlayerCollisionDetection, Player>>();
		private static Dictionary<Player, CollisionRangeData> _tmpPlayerCRDDict = new Dictionary<Player, CollisionRangeData>();
		// lastTime food collide result
		private static List<int> _ateFoodIDList = new List<int>();
		private static List<FoodZone> _tmpFZList = new List<FoodZone>();
		/// <summary>
		/// Scratch data reused for every food test, so no new data is allocated per food.
		/// </summary>
		private static CollisionRangeData _tmpFoodCRD = new CollisionRangeData();
		// use currentframe to lock the collide food
		private static int _curFrame = 0;
		#endregion
		
		private void OnEnable()
		{
			AddToAllPlayerDict();
		}

		private void OnDisable()
		{
			RemoveFromAllPlayerDict();
		}

		private void AddToAllPlayerDict()
		{
			// The account id must be set before enabling, or the instance logs an error and is
			// never registered.
			if (Player.InvalidAccountID == this.player.accountID)
			{
				XLogger.Error("[PlayerCollisionDetection] Invalid accountID!");
				return;
			}
			Dictionary<PlayerCollisionDetection, Player> playerDict = null;
			if (!_allCollidePlayerDict.TryGetValue(player.accountID, out playerDict))
			{
				playerDict = new Dictionary<PlayerCollisionDetection, Player>();
				_allCollidePlayerDict[this.player.accountID] = playerDict;
			}
			// Repeated enables do not add the same detector twice.
			if (!playerDict.ContainsKey(this))
			{
				playerDict.Add(this, this.player);
			}
		}

		private void RemoveFromAllPlayerDict()
		{
			if (Player.InvalidAccountID == this.player.accountID)
			{
				XLogger.Error("[PlayerCollisionDetection] Invalid accountID!");
				return;
			}
			Dictionary<PlayerCollisionDetection, Player> playerDict = null;
			if (!_allCollidePlayerDict.TryGetValue(player.accountID, out playerDict))
			{
				XLogger.Warning("@@@@@@ Can't find the playerDict of accountID: {0}", player.accountID);
				return;
			}
			if (playerDict.ContainsKey(this))
			{
				playerDict.Remove(this);
			}
		}

		// player self's collide range is a trigger
		private void OnTriggerEnter(Collider c)
		{
			GameObject targetGO = c.gameObject;
			// Ignores repeat enters until a matching exit. Its own object is recorded too, then
			// skipped.
			if (_triggerTargetDict.ContainsKey(targetGO))
			{
				return;
			}
			_triggerTargetDict.Add(targetGO, true);
			if (targetGO == this.gameObject)
			{
				return;
			}
			if (IsPlayer(targetGO))
			{
				OnTriggerEnter_Player(targetGO);
				return;
			}
			if (IsBubble(targetGO))
			{
				OnTriggerEnter_Bubble(this.player, targetGO);
				return;
			}
		}

		private void OnTriggerStay(Collider c)
		{
			GameObject targetGO = c.gameObject;
			// Runs on every stay callback. Player checks are throttled; bubble checks are not.
			if (IsPlayer(targetGO))
			{
				OnTriggerStay_Player(targetGO);
				return;
			}
			if (IsBubble(targetGO))
			{
				OnTriggerStay_Bubble(targetGO);
				return;
			}
		}

		private void OnTriggerExit(Collider c)
		{
			GameObject targetGO = c.gameObject;
			if (!_triggerTargetDict.ContainsKey(targetGO))
			{
				return;
			}
			_triggerTargetDict.Remove(targetGO);
			
			if (IsPlayer(targetGO))
			{
				OnTriggerExit_Player(targetGO);
				return;
			}
		}

		private void Update()
		{
			HandleAllPlayerCollideWithFood();
		}
		private static bool IsPlayer(GameObject target)
		{
			return target.CompareTag("Player");
        }
        #region Player With Player Trigger Handle

        private void OnTriggerEnter_Player(GameObject target)
		{
			if (_collidePlayerDict.ContainsKey(target))
			{
				return;
			}
			if (null == target.transform.parent) 
			{ 
				return;
			}
			Player targetPlayer = target.transform.parent.GetComponent<Player>();
			if (null == targetPlayer || null == targetPlayer.collisionRange)
            {
                return;
            }
			// When the other collision range is destroyed, the handler clears itself and drops the
			// entry, since no exit may follow.
			targetPlayer.collisionRange.onDestroyed = delegate(CollisionRange cr)
			{
				targetPlayer.collisionRange.onDestroyed = null;
				if (_collidePlayerDict.ContainsKey(target))
				{
					_collidePlayerDict.Remove(target);
				}
			};
			_collidePlayerDict.Add(target, targetPlayer);
		}

		private void OnTriggerStay_Player(GameObject target)
		{
			// With playerCheckFreq 2, two stay callbacks only count and the third runs the check,
			// then the counter restarts.
			if (_playerCheckCnt < playerCheckFreq)
			{
				++_playerCheckCnt;
				return;
			}
			_playerCheckCnt = 0;
			if (!_collidePlayerDict.ContainsKey(target))
			{
				return;
			}
			
			Player me = this.player;
			Player otherPlayer = _collidePlayerDict[target];
			// Trigger overlap is only the broad test; CheckRangesCollision decides whether Lua is
			// notified.
			if (CollisionUtils.CheckRangesCollision(me.collisionRange, otherPlayer.collisionRange))
			{
				LuaScriptMgr.Instance.CallLuaFunction("MapCollisionHandler.HandlePlayers", me.roleID, otherPlayer.roleID);
			}
		}

		private void OnTriggerExit_Player(GameObject target)
		{
			if (_collidePlayerDict.ContainsKey(target))
			{
				_collidePlayerDict.Remove(target);
			}
		}
        #endregion

        #region PlayerAndBubble Trigger Handle
        private static bool IsBubble(GameObject target)
        {
            return target.CompareTag("Bubble");
		}

		// player trigger bubble, is destroyable, will disappear when bubble triggered
		private void OnTriggerEnter_Bubble(Player me, GameObject targetGO)
		{
			BubbleController bc = targetGO.GetComponent<BubbleController>();
			if (null == bc)
			{
				XLogger.Error("Can't find [BubbleController] component!, target name: {0}", targetGO.name);
				return;
			}

			// Enter and stay call the same Lua handler, so a bubble is reported on entry and on
			// every stay callback.
			LuaScriptMgr.Instance.CallLuaFunction("MapCollisionHandler.HandlePlayerAndBubble", me.roleID, bc.bubbleID);
		}

		// only when bubble stay the trigger, player can get the bubble
		private void OnTriggerStay_Bubble(GameObject targetGO)
		{
			BubbleController bc = targetGO.GetComponent<BubbleController>();
			Player me = this.player;
			if (null == bc)
			{
				XLogger.Error("Can't find [BubbleController] component!, target name: {0}", targetGO.name);
				return;
			}

			LuaScriptMgr.Instance.CallLuaFunction("MapCollisionHandler.HandlePlayerAndBubble", me.roleID, bc.bubbleID);
		}

		#endregion

		private void HandleAllPlayerCollideWithFood()
		{
			// Every detector calls this each frame; the static frame number lets only the first
			// call run the pass.
			if (Time.frameCount == _curFrame)
			{
				return;
			}
			_curFrame = Time.frameCount;
			
			foreach (var kvp in _allCollidePlayerDict)
			{
				HandleCollideWithFood_OneAccount(kvp.Value);
			}
		}

		private void HandleCollideWithFood_OneAccount(Dictionary<PlayerCollisionDetection, Player> playerDict)
		{
			# region Step1: calculate rect
			// Returns the union rect of the account's players and fills _tmpPlayerCRDDict with
			// their per-player range data.
			Rect unionCollisionRect = CollisionUtils.CalCollisionRect(playerDict, ref _tmpPlayerCRDDict);
			# endregion

			// get food zone gos
			# region Step2: get food zone
			FoodZone[] foodZoneArr = FoodMgr.Instance.foodZoneList;
			_ateFoodIDList.Clear();
			_tmpFZList.Clear();
			# endregion

			// get collide foodzone calculate
			# region Step3: get all foodzone overlaps with playerZone
			if (null != foodZoneArr && foodZoneArr.Length > 0)
			{
				for (int idx = 0; idx < foodZoneArr.Length; ++idx)
				{
					FoodZone curZone = foodZoneArr[idx];
					// Keeps only the zones that overlap the union rect, so later loops skip
					// distant zones.
					if (curZone.rect.Overlaps(unionCollisionRect))
					{
						_tmpFZList.Add(curZone);
					}
				}
			}
			# endregion

			// check all food and player pair
			# region Step4: collide food
			if (_tmpFZList.Count > 0)
			{
				foreach (var kvp in playerDict)
				{
					Player player = kvp.Value;
					CollisionRangeData playerCRD;
					// Players without a collision range are not in the dictionary.
					if (!_tmpPlayerCRDDict.TryGetValue(player, out playerCRD)) continue;
					for (int i = 0; i < _tmpFZList.Count; ++i)
					{
						FoodZone fz = _tmpFZList[i];
						// Skips zones that this player's circle does not reach.
						if (!CollisionUtils.IsRectAndCircleOverlaps(fz.rect, player.collisionRange.iradius))
						{
							continue;
						}
						Dictionary<int, Food> foodDict = fz.foodDict;
						foreach (var foodKvp in foodDict)
						{
							Food food = foodKvp.Value;
							// Food already claimed this pass or earlier is skipped, so a single
							// player eats it.
							if (FoodMgr.Instance.IsAteFood(food.id))
							{
								continue;
							}

							// collide
							CollisionRange foodCR = food.collisionRange;
							ICircleRange foodICR = foodCR.iradius;
							_tmpFoodCRD.SetData(foodICR.center, foodICR.radius, foodCR.permeability);
							// A cheap rect test runs before the exact range test.
							if (_tmpFoodCRD.rect.Overlaps(playerCRD.rect)
								&& CollisionUtils.CheckRangesCollision(playerCRD, _tmpFoodCRD))
							{
								// Food with a tween component flies to the eater instead of being
								// removed now.
								if (food.tweenPosCom)
								{
									food.tweenPosCom.SetTweenPosition(food.gameObject, player.gameObject);
								}
								else
								{
									_ateFoodIDList.Add(food.id);
								}
								FoodMgr.Instance.MarkAteFood(food.id);
								// add to report list
								if (!foodReportDic.ContainsKey(food.id))
								{
									foodReportDic.Add(food.id, player.roleID);
									if (foodReportDic.Count == 1) { foodReportStartTime = Time.time; }
								}
							}
						}
					}
				}
			}
			# endregion
			// remove food
			if (_ateFoodIDList.Count > 0)
			{
				for (int idx = 0; idx < _ateFoodIDList.Count; ++idx)
				{
					// Removals are collected during the scan and applied here, outside the foreach
					// over each zone's foodDict.
					FoodMgr.Instance.RemoveFood(_ateFoodIDList[idx]);
				}
				_ateFoodIDList.Clear();
			}
			// report
			if (foodReportDic.Count > 0 && Time.time - foodReportStartTime > foodReportDuration)
			{
				LuaScriptMgr.Instance.CallLuaFunction("MapControl.ReqEatFood", foodReportDic);
				foodReportDic.Clear();
			}
		}
        
        // NOTE: DEBUG
        public void ReqCollidePlayer_ForDebug()
        {
        }
	}
}
