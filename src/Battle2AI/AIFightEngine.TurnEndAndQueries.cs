/*
 * Runs the end-of-turn and end-of-round bookkeeping of a static battle engine, and exposes queries
 * and debug setters over its shared state. All methods work on the same static fields: speedList
 * is the action order, turnCount indexes it, and roundCount counts rounds. playerList and tankList
 * hold four slots each, and enemyList holds the enemies, whose indices are offset by 10.
 * nextTurnChk moves turnCount past dead units, and Fight_TurnEnd closes a round once turnCount has
 * run off the order and applies round-end passive skills. isAllDead and isBattleEnd detect a side
 * with no fighters and call battleEndSet, which parks the counters at -1 and saves backups that
 * contParamSet restores; notable events are appended to logList, which grows until logClear.
 */
using System;
using System.Collections.Generic;

namespace Battle2AI
{
	public partial class AIFightEngine
	{
		/// <summary>
		/// Moves turnCount to the next unit in speedList that is not dead, or to -1 when the order
		/// runs out. Entries with index 10 or more are enemies, read at index-10 in enemyList;
		/// lower indices are player slots. Example: with five entries and turnCount 1, the
		/// increment gives 2. If entry 2 is a dead enemy, turnCount becomes 3, and if entry 3 is
		/// alive the scan stops there.
		/// </summary>
		public static void nextTurnChk()
		{
			turnCount++;
			// The loop counter is never used as an index; it moves in step with turnCount, so i <
			// speedList.Count stops the scan before turnCount can index past the end.
			for (int i = turnCount; i < speedList.Count; i++)
			{
				// num records whether this pass skipped a dead unit; a living unit leaves it at 0,
				// which ends the scan.
				int num = 0;
				if (speedList[turnCount].memberType == AIFightEngine.UNIT_TYPE.ENEMY)
				{
					if (enemyList[speedList[turnCount].index - 10].dead)
					{
						// The empty log delegate is created on first use and reused on later
						// calls, as is every cached log delegate in this class.
						if (AIFightEngine.deadEnemySkippedLog == null)
						{
							AIFightEngine.deadEnemySkippedLog = delegate()
							{
							};
						}
						MLDebug.Action(AIFightEngine.deadEnemySkippedLog);
						turnCount++;
						num++;
					}
				}
				else if (playerList[speedList[turnCount].index].dead)
				{
					if (AIFightEngine.deadPlayerSkippedLog == null)
					{
						AIFightEngine.deadPlayerSkippedLog = delegate()
						{
						};
					}
					MLDebug.Action(AIFightEngine.deadPlayerSkippedLog);
					turnCount++;
					num++;
				}
				if (num == 0)
				{
					break;
				}
			}
			// Running off the end of the order is reported as -1, which Fight_TurnEnd and
			// isTurnEnd both treat as the end of the round.
			if (turnCount == speedList.Count)
			{
				turnCount = -1;
			}
		}

		/// <summary>
		/// Returns true when either side has no fighter left. The party is checked first, so if
		/// both sides fall at once the party-down branch is taken. isAllDead has already called
		/// battleEndSet when it returns 0. The second call here keeps the saved round and turn
		/// counters, because battleEndSet only records them while they still hold -2.
		/// </summary>
		public static bool isBattleEnd()
		{
			if (AIFightEngine.isAllDead(AIFightEngine.UNIT_TYPE.PLAYER) == 0)
			{
				if (AIFightEngine.battleEndPartyDownLog == null)
				{
					AIFightEngine.battleEndPartyDownLog = delegate()
					{
					};
				}
				MLDebug.Action(AIFightEngine.battleEndPartyDownLog);
				AIFightEngine.battleEndSet();
				return true;
			}
			if (AIFightEngine.isAllDead(AIFightEngine.UNIT_TYPE.ENEMY) == 0)
			{
				if (AIFightEngine.battleEndEnemiesDownLog == null)
				{
					AIFightEngine.battleEndEnemiesDownLog = delegate()
					{
					};
				}
				MLDebug.Action(AIFightEngine.battleEndEnemiesDownLog);
				AIFightEngine.battleEndSet();
				return true;
			}
			if (AIFightEngine.battleGoesOnLog == null)
			{
				AIFightEngine.battleGoesOnLog = delegate()
				{
				};
			}
			MLDebug.Action(AIFightEngine.battleGoesOnLog);
			return false;
		}

		/// <summary>
		/// Called after each action; in the middle of a round it only logs. When turnCount is -1 or
		/// equals speedList.Count it starts a new round: turnCount resets to 0 and roundCount goes
		/// up by one. If both sides still have fighters, it ticks exclusion counters, applies the
		/// party's round-end passive skills in a fixed order and rebuilds speedList. If a side is
		/// down, it hands over to isBattleEnd.
		/// </summary>
		public static void Fight_TurnEnd()
		{
			AIFightEngine.CHARADATA_AI cHARADATA_AI;
			List<AIFightEngine.CHARADATA_AI>.Enumerator enumerator;
			List<AIFightEngine.SKILL> list;
			int index;
			int j;
			int index2;
			if (AIFightEngine.turnEndLog == null)
			{
				AIFightEngine.turnEndLog = delegate()
				{
				};
			}
			MLDebug.Action(AIFightEngine.turnEndLog);
			if (turnCount == -1 || turnCount == speedList.Count)
			{
				if (AIFightEngine.roundEndLog == null)
				{
					AIFightEngine.roundEndLog = delegate()
					{
					};
				}
				MLDebug.Action(AIFightEngine.roundEndLog);
				// These are updated before the check for a downed side, so a battleEndSet
				// triggered just below stores the new round number and a turn of 0 as its backups.
				turnCount = 0;
				roundCount++;
				// && short-circuits, so when the party is down the enemy side is never checked;
				// isAllDead calls battleEndSet for whichever side it finds down.
				if (AIFightEngine.isAllDead(AIFightEngine.UNIT_TYPE.PLAYER) != 0 && AIFightEngine.isAllDead(AIFightEngine.UNIT_TYPE.ENEMY) != 0)
				{
					if (AIFightEngine.roundEffectsLog == null)
					{
						AIFightEngine.roundEffectsLog = delegate()
						{
						};
					}
					MLDebug.Action(AIFightEngine.roundEffectsLog);
					List<AIFightEngine.LOG_LIST> logList = AIFightEngine.logList;
					// A TURNEND entry with unit_id -1 marks the round boundary in the log ahead of
					// any per-unit round effects.
					AIFightEngine.LOG_LIST item = new AIFightEngine.LOG_LIST();
					item.unit_id = -1;
					item.param = AIFightEngine.LP.TURNEND;
					logList.Add(item);
					// Four fixed player slots are scanned. A riding player's exclusion counter is
					// kept on the tank in the same slot, so the tank's counter is ticked instead.
					for (j = 0; j < 4; j++)
					{
						if (!playerList[j].active() || playerList[j].dead)
						{
							continue;
						}
						if (playerList[j].ride)
						{
							// The counter only decrements while it is positive, and an EXCLUSION
							// entry is logged only on the tick that reaches 0. Example: 2 drops to
							// 1 this round with no entry, then to 0 next round with an entry.
							if (tankList[j].bAbnr_exclusion > 0 && --tankList[j].bAbnr_exclusion == 0)
							{
								List<AIFightEngine.LOG_LIST> logList2 = AIFightEngine.logList;
								item = new AIFightEngine.LOG_LIST();
								item.unit_id = tankList[j].index;
								item.param = AIFightEngine.LP.EXCLUSION;
								logList2.Add(item);
							}
						}
						else if (playerList[j].bAbnr_exclusion > 0 && --playerList[j].bAbnr_exclusion == 0)
						{
							List<AIFightEngine.LOG_LIST> logList3 = AIFightEngine.logList;
							item = new AIFightEngine.LOG_LIST();
							item.unit_id = playerList[j].index;
							item.param = AIFightEngine.LP.EXCLUSION;
							logList3.Add(item);
						}
					}
					// Every active, living enemy counts down its own exclusion counter the same
					// way.
					enumerator = enemyList.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							cHARADATA_AI = enumerator.Current;
							if (cHARADATA_AI.active() && !cHARADATA_AI.dead && cHARADATA_AI.bAbnr_exclusion > 0 && --cHARADATA_AI.bAbnr_exclusion == 0)
							{
								List<AIFightEngine.LOG_LIST> logList4 = AIFightEngine.logList;
								item = new AIFightEngine.LOG_LIST();
								item.unit_id = cHARADATA_AI.index;
								item.param = AIFightEngine.LP.EXCLUSION;
								logList4.Add(item);
							}
						}
					}
					finally
					{
						enumerator.Dispose();
					}
					// If any party member has this passive, BURN is removed from every living
					// player and tank in all slots, not only from the skill owner. One entry is
					// logged per slot where something was removed, keyed by the slot number and
					// the first match's skill id.
					list = AIFightEngine.skill_player_search_all("recover_fire_roundend_maxvalue");
					if (list.Count > 0)
					{
						for (j = 0; j < 4; j++)
						{
							index2 = 0;
							if (playerList[j].active() && !playerList[j].dead && AIFightEngine.abnrCheck(playerList[j], AIFightEngine.ABNORMAL_ID.BURN))
							{
								index2++;
								AIFightEngine.abnrRemove(playerList[j], AIFightEngine.ABNORMAL_ID.BURN);
							}
							if (tankList[j].active() && !tankList[j].dead && AIFightEngine.abnrCheck(tankList[j], AIFightEngine.ABNORMAL_ID.BURN))
							{
								index2++;
								AIFightEngine.abnrRemove(tankList[j], AIFightEngine.ABNORMAL_ID.BURN);
							}
							if (index2 != 0)
							{
								List<AIFightEngine.LOG_LIST> logList5 = AIFightEngine.logList;
								item = new AIFightEngine.LOG_LIST();
								item.unit_id = j;
								item.param = AIFightEngine.LP.SKILL;
								item.s1 = list[0].sid;
								item.p1 = 1;
								logList5.Add(item);
							}
						}
					}
					// Each match heals its owner (pid) by val percent of max HP, capped at hp_max.
					// Example: hp 150, hp_max 200 and val 10 add 20 to reach 170. Every entry logs
					// the sid of the first match.
					list = AIFightEngine.skill_player_search_all("up_hp_round_end");
					if (list.Count > 0)
					{
						for (j = 0; j < list.Count; j++)
						{
							index = list[j].pid;
							playerList[index].hp += (float)playerList[index].hp_max * (list[j].val / 100f);
							if (playerList[index].hp > playerList[index].hp_max)
							{
								playerList[index].hp = playerList[index].hp_max;
							}
							List<AIFightEngine.LOG_LIST> logList6 = AIFightEngine.logList;
							item = new AIFightEngine.LOG_LIST();
							item.unit_id = index;
							item.param = AIFightEngine.LP.SKILL;
							item.s1 = list[0].sid;
							item.p1 = 1;
							logList6.Add(item);
							List<AIFightEngine.LOG_LIST> logList7 = AIFightEngine.logList;
							item = new AIFightEngine.LOG_LIST();
							item.unit_id = index;
							item.param = AIFightEngine.LP.RECOVERY;
							logList7.Add(item);
						}
					}
					// For each match whose owner is alive, a roll below val/100 replaces the
					// abnormal-state list with an empty one, clearing every status at once. The
					// roll is keyed by the skill name and the first match's count.
					list = AIFightEngine.skill_player_search_all("recovery_badstatusall");
					if (list.Count > 0)
					{
						for (j = 0; j < list.Count; j++)
						{
							index = list[j].pid;
							if (!playerList[index].dead && AIFightEngine.randValue("recovery_badstatusall", list[0].count) < list[j].val / 100f)
							{
								playerList[index].bAbnr_state = new List<AIFightEngine.ABNORMAL>();
								List<AIFightEngine.LOG_LIST> logList8 = AIFightEngine.logList;
								item = new AIFightEngine.LOG_LIST();
								item.unit_id = index;
								item.param = AIFightEngine.LP.SKILL;
								item.s1 = list[0].sid;
								item.p1 = 1;
								logList8.Add(item);
							}
						}
					}
					// A dead owner is revived when the roll falls under val/100, and the same val
					// sets the restored HP as a rounded percentage of max HP. Example: val 30 and
					// hp_max 150 give a 30% chance and 45 HP. SKILL, RESURECT and RECOVERY entries
					// are logged in that order.
					list = AIFightEngine.skill_player_search_all("resurrect_hp");
					if (list.Count > 0)
					{
						for (j = 0; j < list.Count; j++)
						{
							index = list[j].pid;
							if (playerList[index].dead && AIFightEngine.randValue("resurrect_hp", list[0].count) < list[j].val / 100f)
							{
								playerList[index].dead = false;
								playerList[index].hp = Math.Round(playerList[index].hp_max * (list[j].val / 100f));
								List<AIFightEngine.LOG_LIST> logList9 = AIFightEngine.logList;
								item = new AIFightEngine.LOG_LIST();
								item.unit_id = index;
								item.param = AIFightEngine.LP.SKILL;
								item.s1 = list[0].sid;
								item.p1 = 1;
								logList9.Add(item);
								List<AIFightEngine.LOG_LIST> logList10 = AIFightEngine.logList;
								item = new AIFightEngine.LOG_LIST();
								item.unit_id = index;
								item.param = AIFightEngine.LP.RESURECT;
								logList10.Add(item);
								List<AIFightEngine.LOG_LIST> logList11 = AIFightEngine.logList;
								item = new AIFightEngine.LOG_LIST();
								item.unit_id = index;
								item.param = AIFightEngine.LP.RECOVERY;
								logList11.Add(item);
							}
						}
					}
					if (AIFightEngine.turnOrderRebuildLog == null)
					{
						AIFightEngine.turnOrderRebuildLog = delegate()
						{
						};
					}
					MLDebug.Action(AIFightEngine.turnOrderRebuildLog);
					// The action order for the new round is recomputed over all units, so revived
					// units and changed speeds take effect; turnCount 0 then points at its first
					// entry.
					speedList = AIFightEngine.speed_calc(AIFightEngine.UNIT_TYPE.ALL);
				}
				else
				{
					// The result is not used. The call logs which side fell and, through
					// battleEndSet, leaves the counters at -1.
					AIFightEngine.isBattleEnd();
				}
			}
			else
			{
				if (AIFightEngine.turnEndMidRoundLog == null)
				{
					AIFightEngine.turnEndMidRoundLog = delegate()
					{
					};
				}
				MLDebug.Action(AIFightEngine.turnEndMidRoundLog);
			}
		}

		/// <summary>
		/// Checks a condition id against HP values and the round counter; a null or unknown id
		/// returns false, and the id table is built once and cached. Case 1 needs full HP, case 2
		/// HP at or below half, case 3 at or below a tenth, case 4 round 1 and case 5 exactly round
		/// 5. Example: hp 40 and hpm 100 give 0.4, so case 2 passes and case 3 fails. With the
		/// defaults 0 and 0, case 1 is true, while cases 2 and 3 divide 0 by 0, get NaN and fail.
		/// </summary>
		public static bool CND_CHK(string id, double hp = 0.0, double hpm = 0.0)
		{
			if (id != null)
			{
				if (AIFightEngine.conditionIdIndex == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(6);
					dictionary.Add("CND_0000", 0);
					dictionary.Add("CND_0001", 1);
					dictionary.Add("CND_0002", 2);
					dictionary.Add("CND_0003", 3);
					dictionary.Add("CND_0004", 4);
					dictionary.Add("CND_0005", 5);
					AIFightEngine.conditionIdIndex = dictionary;
				}
				int value;
				if (AIFightEngine.conditionIdIndex.TryGetValue(id, out value))
				{
					switch (value)
					{
					case 0:
						return true;
					case 1:
						if (hp == hpm)
						{
							return true;
						}
						break;
					case 2:
						if ((float)hp / (float)hpm <= 0.5f)
						{
							return true;
						}
						break;
					case 3:
						if ((float)hp / (float)hpm <= 0.1)
						{
							return true;
						}
						break;
					case 4:
						if (roundCount == 1)
						{
							return true;
						}
						break;
					case 5:
						if (roundCount == 5)
						{
							return true;
						}
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// battleEndSet parks roundCount at -1, and that is what this reports; Fight_TurnEnd only
		/// ever increments roundCount at a round boundary.
		/// </summary>
		public static bool isRoundEnd()
		{
			if (roundCount == -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when the order is used up, whether turnCount sits exactly at the end or was set to
		/// -1 by nextTurnChk or battleEndSet.
		/// </summary>
		public static bool isTurnEnd()
		{
			if (turnCount == speedList.Count)
			{
				return true;
			}
			if (turnCount == -1)
			{
				return true;
			}
			return false;
		}

		public static int isUnexpectedly()
		{
			return unexpectedly;
		}

		/// <summary>
		/// Parks both counters at -1 to mark the battle as over. The backups use -2 as an unset
		/// marker, so only the first call after a restore records them. Repeated calls, such as
		/// isAllDead followed by isBattleEnd, keep the first values. speedList_bk takes the current
		/// list reference on every call.
		/// </summary>
		public static void battleEndSet()
		{
			if (roundCount_bk == -2)
			{
				roundCount_bk = roundCount;
			}
			if (turnCount_bk == -2)
			{
				turnCount_bk = turnCount;
			}
			speedList_bk = speedList;
			roundCount = -1;
			turnCount = -1;
		}

		/// <summary>
		/// Returns the number of active, living units on the side. It returns 0 when none remain or
		/// every survivor has a nonzero exclusion counter, and -1 for any other unit type. A result
		/// of 0 also ends the battle through battleEndSet. Example: three living players who are
		/// all excluded count 3 and 3, so the result is forced to 0.
		/// </summary>
		public static int isAllDead(AIFightEngine.UNIT_TYPE u)
		{
			int num = 0;
			int num2 = 0;
			if (u == AIFightEngine.UNIT_TYPE.PLAYER)
			{
				for (int i = 0; i < 4; i++)
				{
					if (playerList[i].active() && !playerList[i].dead)
					{
						num++;
						// A riding player's exclusion is read from the tank in the same slot.
						if (!playerList[i].ride)
						{
							if (playerList[i].bAbnr_exclusion != 0)
							{
								num2++;
							}
						}
						else if (tankList[i].bAbnr_exclusion != 0)
						{
							num2++;
						}
					}
				}
				if (num == 0 || num == num2)
				{
					if (AIFightEngine.allPartyDownLog == null)
					{
						AIFightEngine.allPartyDownLog = delegate()
						{
						};
					}
					MLDebug.Action(AIFightEngine.allPartyDownLog);
					AIFightEngine.battleEndSet();
					num = 0;
				}
				return num;
			}
			if (u == AIFightEngine.UNIT_TYPE.ENEMY)
			{
				foreach (AIFightEngine.CHARADATA_AI current in enemyList)
				{
					if (current.active() && !current.dead)
					{
						num++;
						if (current.bAbnr_exclusion != 0)
						{
							num2++;
						}
					}
				}
				if (num == 0 || num == num2)
				{
					if (AIFightEngine.allEnemiesDownLog == null)
					{
						AIFightEngine.allEnemiesDownLog = delegate()
						{
						};
					}
					MLDebug.Action(AIFightEngine.allEnemiesDownLog);
					AIFightEngine.battleEndSet();
					num = 0;
				}
				return num;
			}
			return -1;
		}

		/// <summary>
		/// Returns the speedList index of the acting unit: below 10 a player slot, 10 or more an
		/// enemy offset by 10. It returns -1 when no turn is active.
		/// </summary>
		public static int now_player()
		{
			if (turnCount == -1)
			{
				return -1;
			}
			return speedList[turnCount].index;
		}

		public static int getNowPlayer()
		{
			return AIFightEngine.now_player();
		}

		/// <summary>
		/// Builds a new summary on each call from every enemy's index, enemy id, name, level and
		/// max HP; the remaining constructor fields get zero or empty values.
		/// </summary>
		public static List<AIFightEngine.ENEMY_LIST> getEnemyList()
		{
			List<AIFightEngine.ENEMY_LIST> list = new List<AIFightEngine.ENEMY_LIST>();
			foreach (AIFightEngine.CHARADATA_AI current in AIFightEngine.enemyList)
			{
				list.Add(new AIFightEngine.ENEMY_LIST(current.index, current.enemy_id, current.name, current.level, current.hp_max, 0, string.Empty, 0, 0f, 0));
			}
			return list;
		}

		/// <summary>
		/// This and getEnemyGroup return the engine's own list, not a copy, so changes made by the
		/// caller change engine state.
		/// </summary>
		public static List<AIFightEngine.AREA> getEnemyArea()
		{
			return AIFightEngine.enemyArea;
		}

		public static List<AIFightEngine.GROUP> getEnemyGroup()
		{
			return AIFightEngine.enemyGroup;
		}

		/// <summary>
		/// An id of -1 means the unit that is acting now; u is then ignored, and the tank is chosen
		/// when that player is riding. The result is empty when the battle has ended, no turn is
		/// active, the order is empty or the actor is an enemy. Any other id is used directly as a
		/// slot, and a u other than PLAYER reads tankList. Each WEAPON_STAT of the chosen unit
		/// becomes a WEAPON_LIST tagged with the unit type.
		/// </summary>
		public static List<AIFightEngine.WEAPON_LIST> getWeaponList(int id, AIFightEngine.UNIT_TYPE u = AIFightEngine.UNIT_TYPE.PLAYER)
		{
			AIFightEngine.UNIT_TYPE uNIT_TYPE = u;
			List<AIFightEngine.WEAPON_LIST> list = new List<AIFightEngine.WEAPON_LIST>();
			int i = id;
			AIFightEngine.CHARADATA_AI cHARADATA_AI = new AIFightEngine.CHARADATA_AI();
			if (id == -1)
			{
				if (AIFightEngine.roundCount == -1)
				{
					return list;
				}
				if (AIFightEngine.turnCount == -1)
				{
					return list;
				}
				if (AIFightEngine.speedList.Count == 0)
				{
					return list;
				}
				if (AIFightEngine.speedList[AIFightEngine.turnCount].index >= 10)
				{
					return list;
				}
				i = AIFightEngine.speedList[AIFightEngine.turnCount].index;
				if (!AIFightEngine.playerList[i].ride)
				{
					uNIT_TYPE = AIFightEngine.UNIT_TYPE.PLAYER;
				}
				else
				{
					uNIT_TYPE = AIFightEngine.UNIT_TYPE.TANK;
				}
			}
			if (uNIT_TYPE == AIFightEngine.UNIT_TYPE.PLAYER)
			{
				// The unit is read through a CHARADATA_AI filled by copy, not from the list entry
				// itself.
				cHARADATA_AI.copy(AIFightEngine.playerList[i]);
			}
			else
			{
				cHARADATA_AI.copy(AIFightEngine.tankList[i]);
			}
			if (cHARADATA_AI.weaponStat.Count == 0)
			{
				return list;
			}
			foreach (AIFightEngine.WEAPON_STAT weaponStat in cHARADATA_AI.weaponStat)
			{
				AIFightEngine.WEAPON_LIST item = new AIFightEngine.WEAPON_LIST();
				item.setData(weaponStat, uNIT_TYPE);
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// Picks the unit exactly as getWeaponList does, then returns only the skills that
		/// skill_search finds for SKILL_TURN.EX_CMD in its skill entries.
		/// </summary>
		public static List<AIFightEngine.SKILL> getSkillList(int id, AIFightEngine.UNIT_TYPE u = AIFightEngine.UNIT_TYPE.PLAYER)
		{
			AIFightEngine.UNIT_TYPE uNIT_TYPE = u;
			List<AIFightEngine.SKILL> list = new List<AIFightEngine.SKILL>();
			int i = id;
			AIFightEngine.CHARADATA_AI cHARADATA_AI = new AIFightEngine.CHARADATA_AI();
			if (id == -1)
			{
				if (AIFightEngine.roundCount == -1)
				{
					return list;
				}
				if (AIFightEngine.turnCount == -1)
				{
					return list;
				}
				if (AIFightEngine.speedList.Count == 0)
				{
					return list;
				}
				if (AIFightEngine.speedList[AIFightEngine.turnCount].index >= 10)
				{
					return list;
				}
				i = AIFightEngine.speedList[AIFightEngine.turnCount].index;
				if (!AIFightEngine.playerList[i].ride)
				{
					uNIT_TYPE = AIFightEngine.UNIT_TYPE.PLAYER;
				}
				else
				{
					uNIT_TYPE = AIFightEngine.UNIT_TYPE.TANK;
				}
			}
			if (uNIT_TYPE == AIFightEngine.UNIT_TYPE.PLAYER)
			{
				cHARADATA_AI.copy(AIFightEngine.playerList[i]);
			}
			else
			{
				cHARADATA_AI.copy(AIFightEngine.tankList[i]);
			}
			if (cHARADATA_AI.skillEntry.Count == 0)
			{
				return list;
			}
			return AIFightEngine.skill_search(cHARADATA_AI.skillEntry, AIFightEngine.SKILL_TURN.EX_CMD);
		}

		/// <summary>
		/// Slots above 3 and inactive units return null rather than an empty list. On success the
		/// unit's own weaponStat list is returned, not a copy.
		/// </summary>
		public static List<AIFightEngine.WEAPON_STAT> getWeapon(int id, AIFightEngine.UNIT_TYPE t)
		{
			if (id > 3)
			{
				return null;
			}
			if (t == AIFightEngine.UNIT_TYPE.PLAYER)
			{
				if (AIFightEngine.playerList[id].active())
				{
					return AIFightEngine.playerList[id].weaponStat;
				}
				return null;
			}
			if (t == AIFightEngine.UNIT_TYPE.TANK)
			{
				if (AIFightEngine.tankList[id].active())
				{
					return AIFightEngine.tankList[id].weaponStat;
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// An inactive tank gives a new empty list, and an active one returns its own shellEntry
		/// list; getOtherList follows the same rule for otherEntry.
		/// </summary>
		public static List<AIFightEngine.SKILL> getShellList(int id)
		{
			if (!AIFightEngine.tankList[id].active())
			{
				return new List<AIFightEngine.SKILL>();
			}
			return AIFightEngine.tankList[id].shellEntry;
		}

		public static List<AIFightEngine.SKILL> getOtherList(int id)
		{
			if (!AIFightEngine.tankList[id].active())
			{
				return new List<AIFightEngine.SKILL>();
			}
			return AIFightEngine.tankList[id].otherEntry;
		}

		/// <summary>
		/// Accepts either an enemyList position or an enemy id offset by 10, as used in speedList.
		/// </summary>
		public static List<AIFightEngine.BATTLE_STAT> getBattleStat(int id)
		{
			if (id >= 10)
			{
				id -= 10;
			}
			return AIFightEngine.enemyList[id].battleStat;
		}

		public static List<AIFightEngine.SKILL> getItemList()
		{
			return AIFightEngine.itemList;
		}

		/// <summary>
		/// logList collects entries from every method here until this clears it; getLogList returns
		/// that same list.
		/// </summary>
		public static void logClear()
		{
			AIFightEngine.logList.Clear();
		}

		public static List<AIFightEngine.LOG_LIST> getLogList()
		{
			return AIFightEngine.logList;
		}

		/// <summary>
		/// init gives tuto_first 0; otherwise it is -1.
		/// </summary>
		public static void setTutorial(bool f, bool exp = false, bool init = false)
		{
			AIFightEngine.tutorial = f;
			AIFightEngine.tuto_unexp = exp;
			if (init)
			{
				AIFightEngine.tuto_first = 0;
			}
			else
			{
				AIFightEngine.tuto_first = -1;
			}
		}

		public static bool isTutorial()
		{
			return AIFightEngine.tutorial;
		}

		public static void setEscapeGarranty(bool f)
		{
			AIFightEngine.escapeGuaranteed = f;
		}

		/// <summary>
		/// Settles drops, gold and healing after a won battle. The drop base is the active party's
		/// average luck plus its average perception. Example: luck 10 and 20 with perception 6 and
		/// 8 give 15 + 7 = 22. up_dropitem adds its val as flat percentage points. up_gold turns
		/// its val into a multiplier, so 20 becomes 1.2, stored on every killed enemy that can
		/// drop.
		/// </summary>
		public static void roundEndCalc()
		{
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			for (int i = 0; i < 4; i++)
			{
				if (AIFightEngine.playerList[i].active())
				{
					num4 += 1f;
					num2 += AIFightEngine.playerList[i].param.lucky;
					num3 += AIFightEngine.playerList[i].param.perception;
				}
			}
			num2 /= num4;
			num2 += num3 / num4;
			float num5 = 1f;
			List<AIFightEngine.SKILL> list = AIFightEngine.skill_player_search("up_dropitem");
			if (list.Count != 0)
			{
				num5 = list[0].val;
				List<AIFightEngine.LOG_LIST> logList = AIFightEngine.logList;
				AIFightEngine.LOG_LIST item = new AIFightEngine.LOG_LIST();
				item.unit_id = -1;
				item.param = AIFightEngine.LP.SKILL;
				item.s1 = list[0].sid;
				item.p1 = 1;
				logList.Add(item);
			}
			float num6 = 1f;
			list = AIFightEngine.skill_player_search("up_gold");
			if (list.Count != 0)
			{
				num6 += list[0].val / 100f;
				List<AIFightEngine.LOG_LIST> logList2 = AIFightEngine.logList;
				AIFightEngine.LOG_LIST item = new AIFightEngine.LOG_LIST();
				item.unit_id = -1;
				item.param = AIFightEngine.LP.SKILL;
				item.s1 = list[0].sid;
				item.p1 = 1;
				logList2.Add(item);
			}
			int num7 = 0;
			// Enemies with dropitem -1 never drop. Others get one roll, or two if
			// up_drop_item_higher succeeds. Each roll succeeds with a chance of (base / enemy_lv +
			// up_dropitem bonus) percent, capped at 100, and adds one to dropitem's current value.
			// Example: base 22, level 11 and the default bonus of 1 give 3 percent per roll.
			foreach (AIFightEngine.ENEMY_LIST current in AIFightEngine.killEnemy)
			{
				if (current.dropitem != -1)
				{
					int num8 = 1;
					list = AIFightEngine.skill_player_search("up_drop_item_higher");
					if (list.Count != 0 && (float)AIFightEngine.randValue("up_drop_item_higher", list[0].count) < list[0].val / 100f)
					{
						num8++;
						List<AIFightEngine.LOG_LIST> logList3 = AIFightEngine.logList;
						AIFightEngine.LOG_LIST item = new AIFightEngine.LOG_LIST();
						item.unit_id = -1;
						item.param = AIFightEngine.LP.SKILL;
						item.s1 = list[0].sid;
						item.p1 = 1;
						logList3.Add(item);
					}
					for (int j = 0; j < num8; j++)
					{
						// num3 no longer holds the perception total; it is reused here for the
						// chance of each roll.
						num3 = num2 / current.enemy_lv + num5;
						if (num3 > 100f)
						{
							num3 = 100f;
						}
						if (AIFightEngine.randValue() < num3 / 100f)
						{
							current.dropitem++;
						}
					}
					current.up_gold = num6;
					MLDebug.Action(delegate
					{
					});
				}
				num7++;
			}
			// Only living players who are riding a tank get the battle-end heal. val percent of
			// max HP is cut down to an int before it is added, and the result is capped at hp_max.
			// Example: val 15 and hp_max 250 add 37.
			for (int k = 0; k < 4; k++)
			{
				if (AIFightEngine.playerList[k].active() && !AIFightEngine.playerList[k].dead && AIFightEngine.playerList[k].ride)
				{
					list = AIFightEngine.skill_search_id(k, "recovery_hp_battleend");
					if (list.Count > 0)
					{
						int num9 = (int)((float)list[0].val / 100f * (float)AIFightEngine.playerList[k].hp_max);
						AIFightEngine.playerList[k].hp += (double)num9;
						if (AIFightEngine.playerList[k].hp > AIFightEngine.playerList[k].hp_max)
						{
							AIFightEngine.playerList[k].hp = AIFightEngine.playerList[k].hp_max;
						}
						List<AIFightEngine.LOG_LIST> logList4 = AIFightEngine.logList;
						AIFightEngine.LOG_LIST item = new AIFightEngine.LOG_LIST();
						item.unit_id = AIFightEngine.playerList[k].index;
						item.param = AIFightEngine.LP.SKILL;
						item.s1 = list[0].sid;
						item.p1 = 1;
						logList4.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Rerolls drops for killed enemies that can drop. Each one's dropitem is reset to 0 before
		/// its rolls, which use the same chance expression and up_drop_item_higher bonus as
		/// roundEndCalc. It does not set up_gold and does not heal.
		/// </summary>
		public static void dropReCalc()
		{
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			for (int i = 0; i < 4; i++)
			{
				if (AIFightEngine.playerList[i].active())
				{
					num4 += 1f;
					num2 += AIFightEngine.playerList[i].param.lucky;
					num3 += AIFightEngine.playerList[i].param.perception;
				}
				num2 /= num4;
				num2 += num3 / num4;
			}
			float num5 = 1f;
			List<AIFightEngine.SKILL> list = AIFightEngine.skill_player_search("up_dropitem");
			if (list.Count != 0)
			{
				num5 = list[0].val;
				List<AIFightEngine.LOG_LIST> logList = AIFightEngine.logList;
				AIFightEngine.LOG_LIST item = new AIFightEngine.LOG_LIST();
				item.unit_id = -1;
				item.param = AIFightEngine.LP.SKILL;
				item.s1 = list[0].sid;
				item.p1 = 1;
				logList.Add(item);
			}
			int num6 = 0;
			foreach (AIFightEngine.ENEMY_LIST current in AIFightEngine.killEnemy)
			{
				if (current.dropitem != -1)
				{
					current.dropitem = 0;
					int num7 = 1;
					list = AIFightEngine.skill_player_search("up_drop_item_higher");
					if (list.Count != 0 && (float)AIFightEngine.randValue("up_drop_item_higher", list[0].count) < list[0].val / 100f)
					{
						num7++;
						List<AIFightEngine.LOG_LIST> logList2 = AIFightEngine.logList;
						AIFightEngine.LOG_LIST item = new AIFightEngine.LOG_LIST();
						item.unit_id = -1;
						item.param = AIFightEngine.LP.SKILL;
						item.s1 = list[0].sid;
						item.p1 = 1;
						logList2.Add(item);
					}
					for (int j = 0; j < num7; j++)
					{
						num3 = num2 / current.enemy_lv + num5;
						if (num3 > 100f)
						{
							num3 = 100f;
						}
						if (AIFightEngine.randValue() < num3 / 100f)
						{
							current.dropitem++;
						}
					}
					MLDebug.Action(delegate
					{
					});
				}
				num6++;
			}
		}

		/// <summary>
		/// Continues a lost battle. Each active player and tank is revived at full HP, an lp of 0
		/// is raised to 1, and all abnormal states and exclusion are cleared. An active tank marks
		/// both itself and its player as riding. The round, turn and order saved by battleEndSet
		/// are restored, the backups go back to -2 so the next battle end records them again, and
		/// Fight_TurnEnd then runs for the restored turn; battleEndSet must have run first.
		/// </summary>
		public static void contParamSet()
		{
			for (int i = 0; i < 4; i++)
			{
				if (AIFightEngine.playerList[i].active())
				{
					AIFightEngine.playerList[i].dead = false;
					AIFightEngine.playerList[i].hp = AIFightEngine.playerList[i].hp_max;
					if (AIFightEngine.playerList[i].lp == 0)
					{
						AIFightEngine.playerList[i].lp++;
					}
					AIFightEngine.playerList[i].bAbnr_state = new List<AIFightEngine.ABNORMAL>();
					AIFightEngine.playerList[i].bAbnr_exclusion = 0;
				}
				if (AIFightEngine.tankList[i].active())
				{
					AIFightEngine.tankList[i].dead = false;
					AIFightEngine.tankList[i].hp = AIFightEngine.tankList[i].hp_max;
					if (AIFightEngine.tankList[i].lp == 0)
					{
						AIFightEngine.tankList[i].lp++;
					}
					AIFightEngine.tankList[i].bAbnr_state = new List<AIFightEngine.ABNORMAL>();
					AIFightEngine.tankList[i].bAbnr_exclusion = 0;
					AIFightEngine.playerList[i].ride = true;
					AIFightEngine.tankList[i].ride = true;
				}
			}
			AIFightEngine.roundCount = AIFightEngine.roundCount_bk;
			AIFightEngine.turnCount = AIFightEngine.turnCount_bk;
			AIFightEngine.roundCount_bk = -2;
			AIFightEngine.turnCount_bk = -2;
			AIFightEngine.speedList = AIFightEngine.speedList_bk;
			AIFightEngine.Fight_TurnEnd();
		}

		/// <summary>
		/// A p1 or p2 of -99 means the value was not supplied, and its text stays empty.
		/// </summary>
		public static void DebugParamPrint(string comm, AIFightEngine.PARAM_AI c, double hp, int p1 = -99, int p2 = -99)
		{
			string pp1 = string.Empty;
			string pp2 = string.Empty;
			if (p1 != -99)
			{
				pp1 = "  p1:" + p1;
			}
			if (p2 != -99)
			{
				pp2 = "  p2:" + p2;
			}
			MLDebug.Action(delegate
			{
			});
		}

		/// <summary>
		/// Debug hook. An id below 10 names a player slot, redirected to that slot's tank while the
		/// player is riding; 10 or more names the enemy at id-10. Inactive units are left alone; f
		/// true applies the status through setAbnormal, and false removes it.
		/// </summary>
		public static void dbgSetAbnormal(int i, AIFightEngine.ABNORMAL_ID id, bool f = false)
		{
			AIFightEngine.CHARADATA_AI cHARADATA_AI = new AIFightEngine.CHARADATA_AI();
			if (i < 10)
			{
				cHARADATA_AI = AIFightEngine.playerList[i];
				if (AIFightEngine.playerList[i].ride)
				{
					cHARADATA_AI = AIFightEngine.tankList[i];
				}
			}
			else
			{
				cHARADATA_AI = AIFightEngine.enemyList[i - 10];
			}
			if (!cHARADATA_AI.active())
			{
				return;
			}
			if (f)
			{
				AIFightEngine.setAbnormal(cHARADATA_AI, id);
			}
			else
			{
				AIFightEngine.abnrRemove(cHARADATA_AI, id);
			}
		}

		/// <summary>
		/// Picks the target the same way, but applies the status by id string and group. Each
		/// listed status replaces g with its own fixed group, while an unlisted id keeps g and
		/// passes an empty id string.
		/// </summary>
		public static void dbgSetAbnormal(int i, AIFightEngine.ABNORMAL_ID id, AIFightEngine.ABNORMAL_GRP g)
		{
			AIFightEngine.CHARADATA_AI cHARADATA_AI = new AIFightEngine.CHARADATA_AI();
			if (i < 10)
			{
				cHARADATA_AI = AIFightEngine.playerList[i];
				if (AIFightEngine.playerList[i].ride)
				{
					cHARADATA_AI = AIFightEngine.tankList[i];
				}
			}
			else
			{
				cHARADATA_AI = AIFightEngine.enemyList[i - 10];
			}
			if (!cHARADATA_AI.active())
			{
				return;
			}
			string s_bsid = string.Empty;
			AIFightEngine.ABNORMAL_GRP grp = g;
			AIFightEngine.ABNORMAL_ID abnormal_ID = id;
			switch (abnormal_ID)
			{
			case AIFightEngine.ABNORMAL_ID.POISON:
				s_bsid = "bdst_0000";
				grp = AIFightEngine.ABNORMAL_GRP.CONTINUOUS;
				break;
			case AIFightEngine.ABNORMAL_ID.ACID:
				s_bsid = "bdst_0001";
				grp = AIFightEngine.ABNORMAL_GRP.CONTINUOUS;
				break;
			case AIFightEngine.ABNORMAL_ID.PARALYSIS:
				s_bsid = "bdst_0002";
				grp = AIFightEngine.ABNORMAL_GRP.CONTINUOUS;
				break;
			case AIFightEngine.ABNORMAL_ID.SLEEP:
				s_bsid = "bdst_0003";
				grp = AIFightEngine.ABNORMAL_GRP.TEMPORALY;
				break;
			case AIFightEngine.ABNORMAL_ID.CONFUSE:
				s_bsid = "bdst_0004";
				grp = AIFightEngine.ABNORMAL_GRP.TEMPORALY;
				break;
			case AIFightEngine.ABNORMAL_ID.BURN:
				s_bsid = "bdst_0005";
				grp = AIFightEngine.ABNORMAL_GRP.TEMPORALY;
				break;
			case AIFightEngine.ABNORMAL_ID.FROST:
				s_bsid = "bdst_0006";
				grp = AIFightEngine.ABNORMAL_GRP.TEMPORALY;
				break;
			default:
				switch (abnormal_ID)
				{
				case AIFightEngine.ABNORMAL_ID.GAS_DETH:
					s_bsid = "bdst_0010";
					grp = AIFightEngine.ABNORMAL_GRP.GAS;
					break;
				case AIFightEngine.ABNORMAL_ID.GAS_SLEEP:
					s_bsid = "bdst_0011";
					grp = AIFightEngine.ABNORMAL_GRP.GAS;
					break;
				case AIFightEngine.ABNORMAL_ID.GAS_PALSY:
					s_bsid = "bdst_0012";
					grp = AIFightEngine.ABNORMAL_GRP.GAS;
					break;
				case AIFightEngine.ABNORMAL_ID.GAS_POISON:
					s_bsid = "bdst_0013";
					grp = AIFightEngine.ABNORMAL_GRP.GAS;
					break;
				case AIFightEngine.ABNORMAL_ID.GAS_CONFUSE:
					s_bsid = "bdst_0014";
					grp = AIFightEngine.ABNORMAL_GRP.GAS;
					break;
				}
				break;
			}
			AIFightEngine.setAbnormal(cHARADATA_AI, s_bsid, grp);
		}

		/// <summary>
		/// Sets HP on the chosen unit, capped at hp_max; dbgSetLp below does the same for lp
		/// against lp_max.
		/// </summary>
		public static void dbgSetHp(int i, int x)
		{
			AIFightEngine.CHARADATA_AI cHARADATA_AI = new AIFightEngine.CHARADATA_AI();
			if (i < 10)
			{
				cHARADATA_AI = AIFightEngine.playerList[i];
				if (AIFightEngine.playerList[i].ride)
				{
					cHARADATA_AI = AIFightEngine.tankList[i];
				}
			}
			else
			{
				cHARADATA_AI = AIFightEngine.enemyList[i - 10];
			}
			if (!cHARADATA_AI.active())
			{
				return;
			}
			cHARADATA_AI.hp = (double)x;
			if (cHARADATA_AI.hp >= cHARADATA_AI.hp_max)
			{
				cHARADATA_AI.hp = cHARADATA_AI.hp_max;
			}
		}

		public static void dbgSetLp(int i, int x)
		{
			AIFightEngine.CHARADATA_AI cHARADATA_AI = new AIFightEngine.CHARADATA_AI();
			if (i < 10)
			{
				cHARADATA_AI = AIFightEngine.playerList[i];
				if (AIFightEngine.playerList[i].ride)
				{
					cHARADATA_AI = AIFightEngine.tankList[i];
				}
			}
			else
			{
				cHARADATA_AI = AIFightEngine.enemyList[i - 10];
			}
			if (!cHARADATA_AI.active())
			{
				return;
			}
			cHARADATA_AI.lp = x;
			if (cHARADATA_AI.lp >= cHARADATA_AI.lp_max)
			{
				cHARADATA_AI.lp = cHARADATA_AI.lp_max;
			}
		}

		/// <summary>
		/// Accepts either form of enemy id, and an id past the end of enemyList gives false. An
		/// enemy counts as hidden while either its exclusion counter or its bHide counter is
		/// positive.
		/// </summary>
		public static bool enemyHideStatus(int id)
		{
			if (id >= 10)
			{
				id -= 10;
			}
			if (AIFightEngine.enemyList.Count <= id)
			{
				return false;
			}
			if (AIFightEngine.enemyList[id].bAbnr_exclusion > 0 || AIFightEngine.enemyList[id].bHide > 0)
			{
				return true;
			}
			return false;
		}

		public static void dbgSetIncrease(int f)
		{
			AIFightEngine.dbgIncrease = f;
		}

		public static void dbgSetAbnormal(bool f)
		{
			AIFightEngine.dbgAbnormal = f;
		}

		public static void dbgSetDig(bool f)
		{
			AIFightEngine.dbgDig = f;
		}

		public static void dbgSetPassive(bool f)
		{
			AIFightEngine.dbgPassive = f;
		}

		public static void dbgSetPassive(List<string> t)
		{
			AIFightEngine.dbgPassiveList = t;
		}
	}
}
