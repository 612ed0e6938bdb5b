/*
 * Wraps the static AIFightEngine for the battle scene. It seeds the engine from the battle info's
 * living monsters and player characters. It turns the player's input command into an engine action
 * and passes the engine log to EngineLogParser. It also writes engine state back onto battle
 * units. After each engine step, RecordItemsForSync appends a SYNCITEM snapshot to m_saveData:
 * entry 0 is read as the current state and the last entry as the newest, and Renew collapses the
 * list to the newest one. Initialize must run once before Fight_check/Fight. The RESULT_ methods
 * turn the engine's kill list, characters, tanks and items into gold/exp totals and
 * Hashtable-encoded JSON strings.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using static Battle2AI.AIFightEngine;

namespace Battle2AI
{
	/// <summary>
	/// 戦闘エンジン(AIFight)へ働きかけるもの。
	/// AIFightEngineへの直接アクセスはできればやめて、君経由でやってくれないか。
	/// </summary>
	[Serializable]
	public class AIFightEngineControl
	{
		/// <summary>
		/// Per-kill drop counts filled by RESULT_GetTotalDrop, indexed like
		/// AIFightEngine.killEnemy; RESULT_GetJSON_ENEMY reads them only when both lists have the
		/// same length.
		/// </summary>
		public static List<int> dropdata			= new List<int>();
		/// <summary>
		/// The one shared instance; both Create overloads overwrite it, and Destory clears it
		/// whatever argument is passed.
		/// </summary>
		private static AIFightEngineControl V;

		public static AIFightEngineControl GetInstance() { return V; }
		public static AIFightEngineControl Create()
		{
			V = new AIFightEngineControl();
			return V;
		}
		public static void Destory(AIFightEngineControl m_fightCntl)
		{
			V = null;
		}
		/// <summary>
		/// Installs an already built instance, such as a deserialized one, as the shared instance
		/// instead of constructing a new one.
		/// </summary>
		public static AIFightEngineControl Create(AIFightEngineControl ld)
		{
			V = ld;
			return V;
		}
		/// <summary>
		/// Private, so instances come only through Create.
		/// </summary>
		AIFightEngineControl(){ }

		/// <summary>
		/// Set once in Initialize from the first engine log; the out flag below tells which side
		/// got the surprise.
		/// </summary>
		public bool m_bSupprise;
		public bool m_bSupprize_PlayerOrEnemy;
		/// <summary>
		/// The turn and round flags are only ever assigned true or the engine's answer here;
		/// m_bBattleEnd is reassigned after every action and by the skip coroutine.
		/// </summary>
		public bool m_bTurnEnd;
		public bool m_bRoundEnd;
		public bool m_bBattleEnd;
		/// <summary>
		/// Engine index of the acting unit: values below 10 are playerList slots, 10 and up are
		/// enemyList slots offset by 10 (engine index 12 is enemyList[2]).
		/// </summary>
		public int action_id;

		/// <summary>
		/// Snapshot of the engine's order and unit state, taken by RecordItemsForSync after each
		/// engine step, so the UI can show the state before (entry 0) and after (last entry) an
		/// action.
		/// </summary>
		[Serializable]
		public class SYNCITEM
		{
			/// <summary>
			/// Engine indexes copied from speedList in speed order.
			/// </summary>
			public List<int>			speedIndexes;
			public int 					roundCount;
			public int					turnCount;
			public int					nowPlayer;
			/// <summary>
			/// Battle unit indexes still to act this round; only set by SetupOrderList, so it is
			/// null in snapshots recorded without bPrepare.
			/// </summary>
			public List<int>			orderList;
			/// <summary>
			/// Battle unit index of nowPlayer, or -1 when no unit maps to it.
			/// </summary>
			public int					curUnitIndex;
			public List<UnitInfo>		unitInfo;
			public List<Guid>			KilledMonsterList;

			[Serializable]
			public class UnitInfo
			{
				public Guid 		guid;
				public UnitAIParam	param;
				public UnitInfo()
				{
					// The param object is always allocated so GetUnitInfo can write its fields
					// directly.
					param	= new UnitAIParam();
				}
			}

			public SYNCITEM()
			{
			}

			/// <summary>
			/// Returns an empty list when the engine has no speed list yet.
			/// </summary>
			public static List<int> GetSpeedIndexes()
			{
				List<int> list = new List<int>();
				if(AIFightEngine.speedList != null)
				{
					AIFightEngine.speedList.ForEach((i) => {
						list.Add(i.index);
					});
				}
				return list;
			}

			/// <summary>
			/// Inactive engine entries are skipped. Players also carry the vehicle values from the
			/// tankList entry with the same index when that entry is active. Enemies carry
			/// character values only.
			/// </summary>
			public static List<UnitInfo> GetUnitInfo()
			{
				List<UnitInfo> list = new List<UnitInfo>();
				AIFightEngine.playerList.ForEach((i) => {
					if(!i.active())
						return;
					UnitInfo unitInfo = new UnitInfo();
					unitInfo.guid = i.unit_guid;
					// A dead unit is recorded with 0 HP whatever hp value the engine entry still
					// holds; the same applies to SP below.
					unitInfo.param._hp		= i.dead ?			0: i.hp;				unitInfo.param._hp_max	= i.hp_max;
					unitInfo.param.lp		= i.lp;
					unitInfo.param.abn		= AIFightEngineControl._getAbnormal(i);
					CHARADATA_AI ne			= AIFightEngine.tankList[i.index];
					if(ne.active())
					{
						unitInfo.param._sp		= ne.dead ?			0: ne.hp;				unitInfo.param._sp_max	= ne.hp_max;
						unitInfo.param.abn_tank	= AIFightEngineControl._getAbnormal(ne);
						unitInfo.param.lp_tank	= ne.lp;
					}
					list.Add(unitInfo);
				});
				AIFightEngine.enemyList.ForEach((i) => {
					if(!i.active())
						return;
					UnitInfo unitInfo = new UnitInfo();
					unitInfo.guid = i.unit_guid;
					unitInfo.param._hp		= i.dead ?			0: i.hp;				unitInfo.param._hp_max	= i.hp_max;
					unitInfo.param.abn		= AIFightEngineControl._getAbnormal(i);
					unitInfo.param.lp		= i.lp;
					list.Add(unitInfo);
				});
				return list;
			}

			public static List<Guid> GetKilledMonsterList()
			{
				List<Guid> list = new List<Guid>();
				AIFightEngine.killEnemy.ForEach((i) => {
					list.Add(i.unit_guid);
				});
				return list;
			}

			/// <summary>
			/// Walks speedIndexes from position turnCount to the end, so units that already acted
			/// this turn cycle are left out, and it also drops dead or unmapped units. Example:
			/// speedIndexes [3,10,0,11] with turnCount 2 considers only engine indexes 0 and 11. A
			/// negative turnCount leaves the list empty.
			/// </summary>
			public void SetupOrderList()
			{
				orderList = new List<int>();
				if(turnCount >= 0)
				{
					for(int i=turnCount;i<speedIndexes.Count;i++)
					{
						BattleUnit ud		= AIFightInterpreter.GetUnitByEngineIndex(speedIndexes[i]);
						CHARADATA_AI cd			= AIFightInterpreter.GetEngineCharaDataByUnit(ud, false);
						if(cd != null && !cd.dead)
						{
							orderList.Add(ud.index);
						}
					}
				}
				// curUnitIndex is set even when orderList stays empty.
				BattleUnit ud2 = AIFightInterpreter.GetUnitByEngineIndex(nowPlayer);
				curUnitIndex     = ud2 == null ? -1 : ud2.index;
			}
		}
		/// <summary>
		/// Snapshot history; created lazily on the first RecordItemsForSync, so the readers that
		/// index it directly need at least one record first.
		/// </summary>
		private	List<SYNCITEM>	m_saveData;
		/// <summary>
		/// Live view of the engine's list, not a snapshot.
		/// </summary>
		public  List<SPEED_AI>	m_speedList
		{
			get { return AIFightEngine.speedList; }
		}
#region Initialize 戦闘開始時に一回だけ呼んでください	//----------------------------------------------------------------
		/// <summary>
		/// Throws when enemy data is not ready. Only monsters marked ALIVE are passed to
		/// Fight_Init, so engine enemy slots exist only for them.
		/// </summary>
		public void Initialize()
		{
			if(!Battle2Info.enemyData.bReady)
				throw new Exception();
			List<ENEMY_LIST> enemies	= new List<ENEMY_LIST>();
			foreach(Battle2.MONSTERDATA md in Battle2Info.enemyData.monsters)
			{
				if(md.monsterAlive == Battle2.ALIVEDEAD.ALIVE)
				{
					enemies.Add(new ENEMY_LIST { enemy_id = md.enemy_id, enemy_lv = md.level, encount_pattern_id = md.data.encount_pattern_id, group_id =  md.group, unit_guid = md.guid, enemy_no = md.enemy_no });
				}
			}
			AIFightEngine.Fight_Init(enemies);
			
			// Engine players take their guid from plyrData.charas at the same index; the unit
			// lookups below rely on that guid.
			AIFightEngine.playerList.ForEach((i) => {
				i.unit_guid			= Battle2Info.plyrData.charas[i.index].guid;
			});
			AIFightEngine.enemyList.ForEach((i) => {
				// Enemy units are matched to engine entries by guid and receive the engine index
				// and the engine's groupArea as their group; unmatched entries are skipped.
				BattleUnit ud = Battle2Info.roundData.units.Find((u) => { return u.guid == i.unit_guid; });
				if(ud != null)
				{
					ud.engine_index	= i.index;
					ud.m_monsterData.group = i.groupArea;
				}
			});
			AIFightEngine.playerList.ForEach((i) => {
				// Every engine player is expected to have a unit with the same guid; the lookup
				// result is used without a null check.
				BattleUnit ud 	= Battle2Info.roundData.units.Find((u) => { return u.guid == i.unit_guid; });
				ud.engine_index			= i.index;
			});

			// The log produced by Fight_Init is read only for surprise detection and then cleared
			// so the first action's interpretation does not see it.
			List<LOG_LIST> loglist		= AIFightEngine.getLogList();
			AIFightInterpreter.DumpLog(loglist);

			m_bSupprise					= AIFightInterpreter.IsSupprise(loglist, out m_bSupprize_PlayerOrEnemy);
			int nowplayer				= AIFightEngine.now_player();
			AIFightEngine.logClear();
			// The first snapshot is prepared with an order list because GetOrderList and
			// GetCurUnit read entry 0.
			RecordItemsForSync(true);
		}
#endregion
		/// <summary>
		/// Pre-attack check: runs Fight_BefAttack and asks the parser whether the resulting log is
		/// a possible scenario for actioncount. It returns true when no scenario was found,
		/// otherwise true only if the actor is still alive. A mismatch between the round
		/// controller's current unit and the engine's actor is only logged here, while Fight throws
		/// on it.
		/// </summary>
		bool _fight_check(out EngineLogParser scenario, int actioncount)
		{
			if(Battle2Info.roundData.GetCurUnit() != AIFightInterpreter.GetUnitByEngineIndex(AIFightEngine.now_player()))
				Debug.LogError("入力されてきた順序と戦闘エンジンが持っている順序が一致していません:fightCheck");

			action_id				= 0;
			scenario				= null;
			int id					= AIFightEngine.now_player();
			action_id = id;

			MLDebug.Action(() => {
			});

			// 攻撃前に行動と反撃の可能性を判定する
			AIFightEngine.Fight_BefAttack();
			List<LOG_LIST> loglist	= AIFightEngine.getLogList();

			AIFightInterpreter.DumpLog(loglist);
			
			// 実際にありえるシナリオかをチェック
			scenario			= new EngineLogParser(AIFightInterpreter.GetUnitByEngineIndex(action_id));
			// A log the parser rejects leaves scenario null, which the caller receives through the
			// out parameter.
			if(!scenario.Interpret_for_fightcheck(loglist, actioncount))
				scenario		= null;

			// log取得後はlogを消しておかないと、次ターンの判定で掛かる
			AIFightEngine.logClear();
			// Snapshot after the pre-attack phase, so HP changed by it appear in the newest entry.
			RecordItemsForSync(false);
			
			// 死亡したキャラならなにもしない
			if(scenario == null) return true;
			// Engine index 10 and above addresses enemyList with the offset removed.
			bool bIsDead = id >= 10 ? AIFightEngine.enemyList[id - 10].dead : AIFightEngine.playerList[id].dead;
			return !bIsDead;
		}
		/// <summary>
		/// Saves every unit's parameters, then runs the pre-attack check. When the actor died
		/// during that phase, the engine is advanced past the turn so the order stays in step. It
		/// plays a plain attack, then runs turn end unless the battle is over, and snapshots the
		/// result. The return value tells the caller whether a normal Fight should follow.
		/// </summary>
		public bool Fight_check(out EngineLogParser scenario, int actioncount)
		{
			foreach(var i in Battle2Info.roundData.units)
			{
				i.SaveUnitParam();
			}
			bool result		= _fight_check(out scenario, actioncount);
			if(!result)
			{
				// ここからシナリオと無関係な部分。
				AIFightEngine.Fight_Attack(1, 0, 0);
				
				
				// 最終行動 戦闘終了
				m_bBattleEnd = AIFightEngine.isBattleEnd();
				if(!m_bBattleEnd)
				{
					m_bTurnEnd		= true;
					m_bRoundEnd		= AIFightEngine.isRoundEnd();
					MLDebug.Action(()=>{ });
					AIFightEngine.Fight_TurnEnd();
					if(m_bRoundEnd)
					{
						MLDebug.Action(()=>{ });
					}
				}
				RecordItemsForSync(false);
			}
			return result;
		}
		
		/// <summary>
		/// Performs the current actor's action in the engine and returns the parser holding the
		/// interpreted log of the action and of the turn end. It throws when the round controller's
		/// current unit and the engine's actor differ. The first Fight_Attack argument is the
		/// command code used below: 0 auto, 1 attack, 2 skill, 3 guard, 4 item, 5 tank shell, 6
		/// run.
		/// </summary>
		public EngineLogParser Fight()
		{
			foreach(var i in Battle2Info.roundData.units)
			{
				i.SaveUnitParam();
			}
			if(Battle2Info.roundData.GetCurUnit() != AIFightInterpreter.GetUnitByEngineIndex(AIFightEngine.now_player()))
			{
				BattleUnit curUnit		= Battle2Info.roundData.GetCurUnit();
				BattleUnit engineUnit		= AIFightInterpreter.GetUnitByEngineIndex(AIFightEngine.now_player());
				MLDebug.Action(() => {
				});
				Battle2Coordinator.V.m_roundcntl.DumpOrders();
				AIFightInterpreter.Dump_speedList();
				throw new Exception();
			}

			BattleUnit ud			= Battle2Info.roundData.GetCurUnit();
			int engine_index			= AIFightInterpreter.GetEngineIndexByUnit(ud);
			if(engine_index != AIFightEngine.now_player())
				throw new Exception();

			action_id		= 0;
			int roundcnt	= 1;

			EngineLogParser	retAction		= null;
			// The loop body runs once; its break statements end the action early, for example when
			// the battle is over.
			for(int xxI=0;xxI<1;xxI++)
			{
				int id				= AIFightEngine.now_player();
				action_id			= id;

				MLDebug.Action(() => {
				});

				// 味方の行動回
				if(id < 10)
				{
					// 武器情報
					List<WEAPON_LIST>	wl;
						wl				= AIFightEngine.getWeaponList(-1, AIFightEngine.UNIT_TYPE.PLAYER);
					// スキル情報
					List<SKILL>			sl;
						sl				= AIFightEngine.getSkillList(-1, AIFightEngine.UNIT_TYPE.PLAYER);
					// エリア情報
					List<AREA>			al;
						al				= AIFightEngine.getEnemyArea();
					// 敵情報
					List<ENEMY_LIST>	el;
						el				= AIFightEngine.getEnemyList();

					CHARADATA_AI cd = new CHARADATA_AI();
					int weaponIndex		= 0;
					MLDebug.Action(() => {
					});
						// On foot the character entry is used; when riding, the tankList entry at
						// the same index is used and weapons are set with UNIT_TYPE.TANK.
						if(!AIFightEngine.playerList[id].ride)
						{
							cd.copy(AIFightEngine.playerList[id]);
							// A weapon choice is only needed with more than one weapon; otherwise
							// weaponIndex stays 0.
							if(cd.weaponStat.Count > 1)
							{
								// With a weapon chosen in the input, the engine weapon with the
								// same lid is selected; when none matches (-1) the engine keeps
								// its selection. Without a chosen weapon the engine picks one and
								// its index is used.
								if(Battle2Info.inputcmd.Get_mst_character_weapn() != null)
								{
									weaponIndex	= cd.weaponStat.FindIndex((i) => { return i.lid == Battle2Info.inputcmd.user_character_weapon_id; });
									if(weaponIndex != -1)
									{
										AIFightEngine.setWeapon(id, AIFightEngine.UNIT_TYPE.PLAYER, weaponIndex);
									}
								}
								else
								{
									weaponIndex= AIFightEngine.getSelectWeapon(id, AIFightEngine.UNIT_TYPE.PLAYER);
								}
								MLDebug.Action(() => {
							});
							}
						}
						else
						{
							cd.copy(AIFightEngine.tankList[id]);
							if(cd.weaponStat.Count > 1)
							{
								if(Battle2Info.inputcmd.Get_mst_tank_parts() != null)
								{
									if(Battle2Info.inputcmd.user_tank_weapon_id != 0)
									{
										weaponIndex	= cd.weaponStat.FindIndex((i) => { return i.lid == Battle2Info.inputcmd.user_tank_weapon_id; });
									}
									else
									{
										weaponIndex	= cd.weaponStat.FindIndex((i) => { return i.lid == 99999; });
									}
									if(weaponIndex != -1)
									{
										AIFightEngine.setWeapon(id, AIFightEngine.UNIT_TYPE.TANK, weaponIndex);
									}
									// Copied again after setWeapon so cd reflects the new
									// selection.
									cd.copy(AIFightEngine.tankList[id]);
								}
								else
								{
									weaponIndex= AIFightEngine.getSelectWeapon(id, AIFightEngine.UNIT_TYPE.TANK);
								}
								MLDebug.Action(() => {
								});
							}
						}
						MLDebug.Action(() => {
							foreach(var wi in wl)
							{
							}
						});
						if(Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.AUTO)
						{
							AIFightEngine.Fight_Attack(0, 0, 0);
						}
						else if(Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.ATTACK)
						{
							// Targets are taken only when weaponIndex points into weaponStat,
							// otherwise 0. GetTargetEnemy gives an enemy slot, a group number, or
							// -1 for all.
							int targetEnemyIndex	= cd != null && cd.weaponStat != null && ListUtil.IsValidIndex(cd.weaponStat, weaponIndex) ? GetTargetEnemy((MLConstantEnum.TARGET_RANGE)cd.weaponStat[weaponIndex].attack_target_type) : 0;
							// Debug path for animal units: the stored action id is 1-based, so 1
							// is subtracted, and both targets are -1.
							if(Battle2.AnimalInput.m_action_id != null && AIFightEngine.playerList[AIFightEngine.now_player()].memberType == UNIT_TYPE.ANIMAL && Battle2DbgSelScene.m_bDbgMonsterAnimalInput)
							{
								MLDebug.Action(() => {
								});
								bool bResult = AIFightEngine.Fight_Attack(Battle2.AnimalInput.m_action_id.Value-1, -1, -1);
							}
							else
							{
								AIFightEngine.Fight_Attack(1, 0, targetEnemyIndex);
							}
						}
						else if(Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.SKILL)
						{
							MLDebug.Action(() => {
							});

							List<SKILL> skl = cd.skillEntry;
							// A riding unit's skills come from the player entry at the same index.
							if(cd.memberType == UNIT_TYPE.TANK)
							{
								skl = AIFightEngine.playerList[cd.index].skillEntry;
							}
							int idx = 0;
							int skillIndex = -1;
							// Finds the first skill whose sid equals a skill_detail_id belonging
							// to the chosen skill in the master detail list. Example: with skl
							// [A,B,C], if B's sid is one of the chosen skill's details, skillIndex
							// becomes 1. No match falls back to slot 0.
							foreach(SKILL sk in skl)
							{
								foreach(var kv in Global.param.master.mst_skill_detail_list)
								{
									if(kv.Value.skill_detail_id == sk.sid && kv.Value.skill_id == Battle2Info.inputcmd.Get_mst_skill().skill_id)
									{
										skillIndex = idx;
										break;
									}
								}
								if(skillIndex != -1)
									break;
								++idx;
							}
							if(skillIndex == -1)
							{
								skillIndex = 0;
							}

							// Without a skill detail the target stays 0.
							int target = 0;
							NR_parts_mst_skill_detail smsd = Battle2Info.inputcmd.Get_mst_skill_detail();
							if(smsd != null)
							{
								target		= GetTarget(smsd.target_1, smsd.target_2, smsd.target_3);
							}
							
							AIFightEngine.Fight_Attack(2, skillIndex, target);
						}
						else if(Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.GUARD)
						{
							MLDebug.Action(() => {
							});
							// Guard and run target the actor itself.
							AIFightEngine.Fight_Attack(3, 0, action_id);
						}
						else if(Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.ITEM)
						{
							// アイテムは攻撃対象もアイテムのデータから直接取る
							if(Battle2Info.inputcmd.user_tool_id != 0)
							{
								MLDebug.Action(() => {
								});

								List<SKILL> itemlist	= AIFightEngine.itemList;
								// si is -1 when the tool is missing from the engine item list.
								int si		= itemlist.FindIndex((i) => { return Battle2Info.inputcmd.Get_mst_tool() != null && i.sid == Battle2Info.inputcmd.Get_mst_tool().tool_id; });
								int target	= Battle2Info.inputcmd.Get_mst_tool() == null ? 0 : GetTarget(Battle2Info.inputcmd.Get_mst_tool().target_1, Battle2Info.inputcmd.Get_mst_tool().target_2, Battle2Info.inputcmd.Get_mst_tool().target_3);
								AIFightEngine.Fight_Attack(4, si, target);
							}
							else if(Battle2Info.inputcmd.tank_shell_id != null)
							{
								MLDebug.Action(() => {
								});

								MLConstantEnum.TARGET_RANGE target_type = Battle2DB.GetTankShellTarget(GetCurUnit().m_charaData.tank_id);
								// Shells always target the enemy side, with the shell's
								// attack_target_type as the range.
								int target	= Battle2Info.inputcmd.Get_mst_tank_shell() == null ? 0 : GetTarget(1, Battle2Info.inputcmd.Get_mst_tank_shell().attack_target_type, 0);
								// idx is -1 when the shell is not in the actor's shellEntry.
								int idx		= cd.shellEntry.FindIndex((i) => {
									return i != null && Battle2Info.inputcmd.Get_mst_tank_shell() != null && i.sid == Battle2Info.inputcmd.Get_mst_tank_shell().tank_shell_id;
								});
								AIFightEngine.Fight_Attack(5, idx, target);
							}
						}
						else if(Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.RUN)
						{
							// 逃走
							MLDebug.Action(() => {
							});
							AIFightEngine.Fight_Attack(6, 0, action_id);
						}
						else
						{
							throw new Exception();
						}
					}
					else
					{
						// Enemies attack with the defaults unless a debug action id (1-based) is
						// set.
						if(Battle2Coordinator.V.m_roundcntl.dbg_enemy_action_id == null)
						{
							MLDebug.Action(()=>{ });
							bool bResult	= AIFightEngine.Fight_Attack(1, 0, 0);
						}
						else
						{
							MLDebug.Action(()=>{ });
							bool bResult	= AIFightEngine.Fight_Attack(Battle2Coordinator.V.m_roundcntl.dbg_enemy_action_id.Value-1, -1, -1);
						}
					}

					MLDebug.Action(() => {
					});
					
					// ログ取得
					List<LOG_LIST>	loglist	= AIFightEngine.getLogList();
					AIFightInterpreter.DumpLog(loglist);
					if(retAction == null)
					{
						retAction				= new EngineLogParser(AIFightInterpreter.GetUnitByEngineIndex(action_id));
					}
					retAction.Interpret(loglist, roundcnt);
					++roundcnt;

					// The log must be cleared after each read, or the next read would return these
					// entries again.
					AIFightEngine.logClear();

					// 戦闘終了
					m_bBattleEnd			= AIFightEngine.isBattleEnd();
					// When the battle is over, roundEndCalc runs and turn end is skipped.
					if(m_bBattleEnd)
					{
						AIFightEngine.roundEndCalc();
						MLDebug.Action(()=>{ });
						break;
					}


					{
						// ターンエンド
						m_bTurnEnd		= true;
						m_bRoundEnd		= AIFightEngine.isRoundEnd();
						if(m_bTurnEnd)
						{
							m_bTurnEnd	= true;
							MLDebug.Action(()=>{ });
							AIFightEngine.Fight_TurnEnd();

							loglist		= AIFightEngine.getLogList();
							retAction.Interpret(loglist, roundcnt);
							++roundcnt;
							AIFightInterpreter.DumpLog(loglist);
							AIFightEngine.logClear();

							// ラウンドエンド
							if(m_bRoundEnd)
							{
								MLDebug.Action(()=>{ });
							}
							break;
						}
					}
			}
			// Snapshot after the whole action so the newest entry holds the resulting state.
			RecordItemsForSync(false);
			
			return retAction;
		}

		public bool IsBattleEnd()
		{
			return AIFightEngine.isRoundEnd();
		}

		public bool IsTurnEnd()
		{
			return AIFightEngine.isTurnEnd();
		}

		public bool IsRoundEnd()
		{
			return AIFightEngine.isRoundEnd();
		}

		/// すべてのプレイヤーキャラビハイクルを効果しているかの情報をエンジンに渡す。
		public void UpdatePlayerRideInfo()
		{
			foreach(var i in Battle2Info.plyrData.charas)
			{
				int ei				= AIFightInterpreter.GetEngineIndexByUnit(i.unit);
				// Units without an engine slot (negative index) are skipped.
				if(ei >= 0)
				{
					AIFightEngine.ride(ei, i.bGetInTank);
				}
			}
		}
		/// すべてのユニットの各種パラメータをエンジンから受け取る。
		public void UpdateAllUnitsParametersFromEngine()
		{
			foreach(var ud in Battle2Info.roundData.units)
			{
				// エンジンから状態を取得してユニットに返す。
				bool bChangeActiveState			= false;
				CHARADATA_AI cd					= AIFightInterpreter.GetEngineCharaDataByUnit(ud, false);
				if(cd != null && cd.active() && ud != null && ud.m_unitParam != null)
				{
					// A unit that is not ALIVE with 0 local HP but positive engine HP is switched
					// back to ALIVE before the values are copied.
					bChangeActiveState			= (ud.m_alive != Battle2.ALIVEDEAD.ALIVE && (ud.m_unitParam.hp == 0 && cd.hp > 0));
					if(bChangeActiveState)
					{
						ud.m_alive				= Battle2.ALIVEDEAD.ALIVE;
					}
					
					ud.m_unitParam.hp			= (int)cd.hp;
					ud.m_unitParam.hp_max		= (int)cd.hp_max;
					ud.m_unitParam.lp			= cd.lp;
					ud.m_unitParam.abn			= _getAbnormal(cd);
					if(ud.m_charaData != null)
					{
						// Cleared first and set again only when an active vehicle entry exists, so
						// units without one end up false.
						ud.m_charaData.bGetInTank	= false;
					}
					ud.user_character_weapon_id			= GetSelectCharaWeapon(ud);

					var ne						= AIFightInterpreter.GetEngineCharaDataByUnit(ud, true);
					// Without an active vehicle entry only the character values are updated.
					if(ne == null || !ne.active())
					{
						continue;
					}
					ud.m_unitParam.sp			= (int)ne.hp;
					ud.m_unitParam.sp_max		= (int)ne.hp_max;
					ud.m_unitParam.lp_tank		= ne.lp;
					ud.m_unitParam.abn_tank		= _getAbnormal(ne);
					ud.user_tank_weapon_id		= GetSelectTankWeapon(ud);
					if(ud.m_charaData != null)
					{
						ud.m_charaData.bGetInTank	= AIFightEngine.isRide(ne.index);
					}
				}
			}
		}

		/// <summary>
		/// Only abnormal types at or above POISON are carried over; lower types are
		/// dropped. An empty or null list gives a cleared state.
		/// </summary>
		private static ABNSTATE _getAbnormal(CHARADATA_AI ed)
		{
			ABNSTATE	param;
			param		= new ABNSTATE(); param.Clear();
			List<ABNORMAL>	list = ed.bAbnr_state;
			if(list == null || list.Count == 0)
				return param;
			
			foreach(ABNORMAL el in list)
			{
				var ci	= (int)el.type;
				if(ci >= (int)MLConstantEnum.STATUS_ABNORMAL.POISON)			param.Set((MLConstantEnum.STATUS_ABNORMAL)ci, true);
			}
			return param;
		}

		/// <summary>
		/// Maps the input command to an engine code; any unlisted command throws.
		/// </summary>
		private int GetEngineCommandFromInput()
		{
			switch(Battle2Info.inputcmd.command)
			{
				case Battle2.COMMANDTYPE.NONE:		return 0;
				case Battle2.COMMANDTYPE.ATTACK:		return 1;
				case Battle2.COMMANDTYPE.RUN:		return 5;
				case Battle2.COMMANDTYPE.GUARD:		return 3;
				case Battle2.COMMANDTYPE.SKILL:		return 2;
				case Battle2.COMMANDTYPE.ITEM:		return 4;
				default:								throw new Exception();
			}
		}
#region ターゲットの取得
		/// <summary>
		/// Turns a weapon or skill range into an enemy target. NONE takes the range from the
		/// input's weapon target mode. ONE gives the first target's engine index minus 10 (engine
		/// index 12 gives 2). GROUP gives that unit's group. ALL gives -1. Missing targets give -1,
		/// and any other range throws.
		/// </summary>
		private int GetTargetEnemy(MLConstantEnum.TARGET_RANGE target_type)
		{
			if(target_type == MLConstantEnum.TARGET_RANGE.NONE)
				target_type = Battle2Info.inputcmd.Get_TargetMode_byWeapon().targetMode;
			switch(target_type)
			{
				case MLConstantEnum.TARGET_RANGE.ONE:
					{
						List<int> uid		= Battle2Info.inputcmd.Get_Targets();
						if(uid == null || uid.Count == 0)
						{
							return -1;
						}
						
						var ud		= Battle2Util.GetUnitData(uid[0]);
						if(ud == null)
						{
							return -1;
						}

						return ud.engine_index-10;
					}
				case MLConstantEnum.TARGET_RANGE.GROUP:
					{
						List<int> uid		= Battle2Info.inputcmd.Get_Targets();
						if(uid == null || uid.Count == 0)
						{
							return -1;
						}
						
						var ud		= Battle2Util.GetUnitData(uid[0]);

						return ud.m_monsterData.group;
					}
				case MLConstantEnum.TARGET_RANGE.ALL:
					{
						return -1;
					}
				default:	throw new Exception();
			}
		}
		/// <summary>
		/// Case 1 returns the first target's engine index unshifted, since players keep slots below
		/// 10; case 3 returns -1; every other value throws.
		/// </summary>
		private int GetTargetPlayer(int target2, int target3)
		{
			switch(target2)
			{
				case 1:
					{
						List<int> uid		= Battle2Info.inputcmd.Get_Targets();
						if(uid == null || uid.Count == 0)
						{
							return -1;
						}
						
						var ud		= Battle2Util.GetUnitData(uid[0]);
						if(ud == null)
						{
							return -1;
						}
						
						return ud.engine_index;
					}
				case 3:
					return -1;
				case 2:
				default:	throw new Exception();
			}
		}

		/// スキル対象の取得
		private int GetTarget(int target1, int target2, int target3)
		{
			switch(target1)
			{
				case 1:		return GetTargetEnemy((MLConstantEnum.TARGET_RANGE)target2);
				case 2:		return GetTargetPlayer(target2, target3);
				case 3:		return action_id;						// 自分
				default:	throw new Exception();
			}
		}

		/// <summary>
		/// Position of the input's character weapon in the engine's player weapon list by sid, or
		/// -1 when there is no weapon or no match.
		/// </summary>
		private int GetWeaponIdForChara()
		{
			string weapon_id	= Battle2Info.inputcmd.Get_mst_character_weapn() == null ? null : Battle2Info.inputcmd.Get_mst_character_weapn().character_weapon_id;
			if(weapon_id == null)		return -1;
			
			List<WEAPON_LIST> sl;
			sl					= AIFightEngine.getWeaponList(-1, AIFightEngine.UNIT_TYPE.PLAYER);
			return sl.FindIndex((i) => { return i.sid == weapon_id; });
		}

		/// <summary>
		/// Same lookup for the input's skill, in the tank or player skill list.
		/// </summary>
		private int GetSkillId(bool bGetInTank)
		{
			string skill_id	= Battle2Info.inputcmd.Get_mst_skill() == null ? null : Battle2Info.inputcmd.Get_mst_skill().skill_id;
			if(skill_id == null)		return -1;
			
			List<SKILL> sl;
			sl					= AIFightEngine.getSkillList(-1, bGetInTank ? UNIT_TYPE.TANK : UNIT_TYPE.PLAYER);
			return sl.FindIndex((i) => { return i.sid == skill_id; });
		}
#endregion


		/// <summary>
		/// 戦闘を評価する
		/// </summary>
		public WINLOSE CheckWinOrLose()
		{
			if(m_bBattleEnd)
			{
				if(AIFightEngine.isAllDead(AIFightEngine.UNIT_TYPE.PLAYER) == 0)
				{
					return WINLOSE.LOSE;
				}
				else if(AIFightEngine.isAllDead(AIFightEngine.UNIT_TYPE.ENEMY) == 0)
				{
					return WINLOSE.WIN;
				}
			}
			/// ターンを終了したが戦闘がまだ続いている場合
			return WINLOSE.UNDECIDED;
		}

		/// <summary>
		/// すべて死んでいるかを判定する
		/// </summary>
		public bool CheckAllPlayerDied()
		{
			return AIFightEngine.isAllDead(AIFightEngine.UNIT_TYPE.PLAYER) == 0;
		}

		/// <summary>
		/// Sync関連
		/// </summary>
		private void RecordItemsForSync(bool bPrepare=false)
		{
			if(m_saveData == null)
			{
				m_saveData					= new List<SYNCITEM>();
			}
			SYNCITEM curitem				=
			new SYNCITEM {
				speedIndexes				= SYNCITEM.GetSpeedIndexes(),
				roundCount					= AIFightEngine.roundCount,
				turnCount					= AIFightEngine.turnCount,
				nowPlayer					= AIFightEngine.now_player(),
				unitInfo					= SYNCITEM.GetUnitInfo(),
				KilledMonsterList			= SYNCITEM.GetKilledMonsterList()};
			if(bPrepare)
			{
				curitem.SetupOrderList();
			}
				
			m_saveData.Add(curitem);
		}
		
		/// <summary>
		/// Keeps only the newest snapshot and rebuilds its order list so it becomes the current
		/// state. Example: three entries leave the third at index 0. An empty list stays empty, but
		/// m_saveData must already exist.
		/// </summary>
		public void Renew()
		{
			while(m_saveData.Count > 1)
			{
				m_saveData.RemoveAt(0);
			}
			if(m_saveData.Count > 0)
			{
				m_saveData[0].SetupOrderList();
			}
		}

		public BattleUnit GetCurUnit()
		{
			// Before any snapshot exists, the engine's actor is used instead of entry 0.
			return m_saveData != null && m_saveData.Count > 0 ? Battle2Util.GetUnitData(m_saveData[0].curUnitIndex) : AIFightInterpreter.GetUnitByEngineIndex(AIFightEngine.now_player());
		}

		public BattleUnit GetNowUnit()
		{
			return GetCurUnit();
		}

		/// <summary>
		/// Returns an empty list when there is no snapshot, so callers never get null from that
		/// case.
		/// </summary>
		public List<int> GetOrderList()
		{
			return m_saveData == null || m_saveData.Count <= 0 ?
				new List<int>() : m_saveData[0].orderList;
		}

		/// <summary>
		/// Latest engine value: a killed enemy reads 0, otherwise the engine entry's hp, or 0
		/// without one.
		/// </summary>
		public int GetGoalHp(BattleUnit ud)
		{
			if(!ud.bPlayerOrEnemy && AIFightEngine.killEnemy.Find((i) => { return i.unit_guid == ud.guid; }) != null)
			{
				return 0;
			}
			var cd		= ud.engine_charadata;
			return cd != null ? (int)cd.hp : 0;
		}
		/// <summary>
		/// Reads the oldest snapshot, the state before the newest step; killed monsters and
		/// unlisted units read 0. Needs at least one snapshot.
		/// </summary>
		public int GetCurHp(BattleUnit ud)
		{
			SYNCITEM si = m_saveData[0];
			if(!ud.bPlayerOrEnemy)
			{
				if(si.KilledMonsterList.FindIndex((i) => { return i == ud.guid; }) >= 0)
				{
					return 0;
				}
			}
			SYNCITEM.UnitInfo ui = si.unitInfo.Find((i) => { return i.guid == ud.guid; });
			return ui == null ? 0 : ui.param.hp;
		}

		/// <summary>
		/// Enemies have no SP and return -1; players read the newest snapshot.
		/// </summary>
		public int GetGoalSp(BattleUnit ud)
		{
			if(!ud.bPlayerOrEnemy)
				return -1;
			SYNCITEM si = m_saveData[m_saveData.Count-1];
			SYNCITEM.UnitInfo ui = si.unitInfo.Find((i) => { return i.guid == ud.guid; });
			return ui == null ? 0 : ui.param.sp;
		}

		/// <summary>
		/// Same as GetGoalSp but from the oldest snapshot.
		/// </summary>
		public int GetCurSp(BattleUnit ud)
		{
			if(!ud.bPlayerOrEnemy)
				return -1;

			SYNCITEM si = m_saveData[0];
			SYNCITEM.UnitInfo ui = si.unitInfo.Find((i) => { return i.guid == ud.guid; });
			return ui == null ? 0 : ui.param.sp;

		}

		/// <summary>
		/// Pushes a unit's HP, LP and the three abnormal groups back into its engine entry; a unit
		/// at 0 HP is marked dead.
		/// </summary>
		public void CopyParameterToEngine(BattleUnit ud)
		{
			CHARADATA_AI ecd		= AIFightInterpreter.GetEngineCharaDataByUnit(ud, false);
			ecd.dead				= ud.m_unitParam._hp == 0;
			ecd.hp					= ud.m_unitParam._hp;
			ecd.lp					= ud.m_unitParam.lp;
			AIFightEngine.setAbnormal(ecd, (ABNORMAL_ID)ud.m_unitParam.abn.StatusContinuous, ABNORMAL_GRP.CONTINUOUS);
			AIFightEngine.setAbnormal(ecd, (ABNORMAL_ID)ud.m_unitParam.abn.StatusTemporary, ABNORMAL_GRP.TEMPORALY);
			AIFightEngine.setAbnormal(ecd, (ABNORMAL_ID)ud.m_unitParam.abn.StatusGas, ABNORMAL_GRP.GAS);
		
			// Only player slots 0 to 3 are checked for a vehicle entry in tankList at the same
			// index; inactive entries are left untouched.
			if(ecd.index <= 3)
			{
				/// 装備エンジン
				CHARADATA_AI ecd2	= AIFightEngine.tankList[ecd.index];
				if(ecd2.active())
				{
					ecd2.dead			= ud.m_unitParam._sp == 0;
					ecd2.hp				= ud.m_unitParam.sp;
					ecd2.lp				= ud.m_unitParam.lp_tank;
					AIFightEngine.setAbnormal(ecd2, (ABNORMAL_ID)ud.m_unitParam.abn_tank.StatusContinuous, ABNORMAL_GRP.CONTINUOUS);
					AIFightEngine.setAbnormal(ecd2, (ABNORMAL_ID)ud.m_unitParam.abn_tank.StatusTemporary, ABNORMAL_GRP.TEMPORALY);
					AIFightEngine.setAbnormal(ecd2, (ABNORMAL_ID)ud.m_unitParam.abn_tank.StatusGas, ABNORMAL_GRP.GAS);
				}
			}
		}

		/// <summary>
		/// For each kill whose up_gold is not -1, the base gold g grows by g*(i+1)% for each level
		/// step i from 1 to level-1, then is scaled by up_gold. Example: g=100, level 3 gives
		/// 100+2+3=105, and with up_gold 1 the sum is 105.
		/// </summary>
		public int RESULT_GetTotalGold()
		{
			int sum			= 0;
			
			foreach(var ek in AIFightEngine.killEnemy)
			{
				if(ek.up_gold != -1f)
				{
					float exg1		= Battle2DB.Get_gold(ek.enemy_id);
					float exg2		= exg1;
					for(int i = 1; i < ek.enemy_lv; i++)
					{
						float adge = exg2 * (i + 1) * 0.01f;
						exg1		+= adge;
					}
					sum			+= (int)Math.Round(exg1 * ek.up_gold);
				}
			}
			
			int bonus		= 0;
			int bonus2		= 0;
			string[] val	= null;
			// Each active boost reads the second comma field of a fixed tool entry as a percent of
			// the pre-bonus sum. Example: 20 on a sum of 105 rounds to 21. Both bonuses use the
			// same base.
			if(Global.param.user.user_param.g_boost_1 != 0)
			{
				foreach(var kv in Global.param.master.mst_tool_list)
				{
					if(kv.Value.tool_id == "HI_00070")
					{
						val				= kv.Value.val.Split(new char[]{','});
						bonus			= (int)Math.Round((float.Parse(val[1])/100.0f)*sum);
						break;
					}
				}
			}
			if(Global.param.user.user_param.g_boost_2 != 0)
			{
				foreach(var kv in Global.param.master.mst_tool_list)
				{
					if(kv.Value.tool_id == "HI_00071")
					{
						val				= kv.Value.val.Split(new char[]{','});
						bonus2			= (int)Math.Round((float.Parse(val[1])/100.0f)*sum);
						break;
					}
				}
			}
			sum += bonus + bonus2;
			return sum;
		}

		/// <summary>
		/// Each level above 1 adds 11.5% of the base exp. Example: base 200 at level 3 gives
		/// 200+23+23=246. Boosts work as in the gold total.
		/// </summary>
		public int RESULT_GetTotalExp()
		{
			int sum			= 0;
			
			foreach(var ek in AIFightEngine.killEnemy)
			{
				if(ek.up_gold != -1f)
				{
					float exg1		= Battle2DB.Get_exp(ek.enemy_id);
					float exg2		= exg1 * 0.115f;
					for(int i = 1; i < ek.enemy_lv; i++)
					{
						exg1 += exg2;
					}
					sum			+= (int)Math.Round(exg1);
				}
			}
			int bonus		= 0;
			int bonus2		= 0;
			string[] val	= null;
			if(Global.param.user.user_param.exp_boost_1 != 0)
			{
				foreach(var kv in Global.param.master.mst_tool_list)
				{
					if(kv.Value.tool_id == "HI_00068")
					{
						val				= kv.Value.val.Split(new char[]{','});
						bonus			= (int)Math.Round((float.Parse(val[1])/100.0f)*sum);
						break;
					}
				}
			}
			if(Global.param.user.user_param.exp_boost_2 != 0)
			{
				foreach(var kv in Global.param.master.mst_tool_list)
				{
					if(kv.Value.tool_id == "HI_00069")
					{
						val				= kv.Value.val.Split(new char[]{','});
						bonus2			= (int)Math.Round((float.Parse(val[1])/100.0f)*sum);
						break;
					}
				}
			}
			sum += bonus + bonus2;
			return sum;
		}

		/// <summary>
		/// Copies each kill's drop count. With drop_plus active, the engine recalculates drops and
		/// each new value is added. Example: 1 then 1 gives 2.
		/// </summary>
		public void RESULT_GetTotalDrop()
		{
			dropdata = new List<int>();

			for(int i = 0; i < AIFightEngine.killEnemy.Count; i++)
			{
				dropdata.Add(AIFightEngine.killEnemy[i].dropitem);
			}
			if(Global.param.user.user_param.drop_plus != 0)
			{
				AIFightEngine.dropReCalc();
				for(int i = 0; i < AIFightEngine.killEnemy.Count; i++)
				{
					dropdata[i] += AIFightEngine.killEnemy[i].dropitem;
				}
			}
		}

		/// <summary>
		/// One entry per kill keyed by position. A level below 1 is reported as 1. result is 2 when
		/// up_gold is 0 or more, else 3. Drop counts fall back to 0 unless RESULT_GetTotalDrop
		/// built a matching dropdata list first.
		/// </summary>
		public string RESULT_GetJSON_ENEMY()
		{
			var hs = new Hashtable();

			for(int i = 0; i < AIFightEngine.killEnemy.Count; i++)
			{
				ENEMY_LIST ek = AIFightEngine.killEnemy[i];
				var ht = new Hashtable();
				ht["enemy_no"] = ek.enemy_no;
				ht["enemy_id"] = ek.enemy_id;
				ht["group_id"] = ek.group_id;
				ht["enemy_lv"] = ek.enemy_lv > 0 ? ek.enemy_lv : 1;
				ht["result"] = ek.up_gold >= 0 ? 2 : 3;
				if(dropdata.Count == AIFightEngine.killEnemy.Count)
				{
					ht["drop_item_num"] = dropdata[i];
				}
				else
				{
					ht["drop_item_num"] = 0;
				}
				hs[i] = ht;
			}

			string s = RaJsonUtil.encode(hs);

			MLDebug.Action(()=>{ });
			return s;
		}

		/// <summary>
		/// Active characters only, keyed by a running counter; diff_lp is engine LP minus the
		/// user's stored LP for that character.
		/// </summary>
		public string RESULT_GetJSON_CHARA()
		{
			Hashtable ht = new Hashtable();
			int cnt = 0;
			foreach(CHARADATA_AI ed in AIFightEngine.playerList)
			{
				if(!ed.active())
					continue;
				var ud		= Battle2Util.GetUnitData(ed.unit_guid);
				var ht2	= new Hashtable();
				ht2["user_character_id"] = ud.m_charaData.character_id;
				ht2["dig_item_num"] = ed.dig;
				ht2["result"] = ed.dead ? 2 : 1;
				ht2["state"] = ed.dead ? 0 : 1;
				ht2["lp"] = ed.lp;
				int origin_lp = Global.param.user.GetUserCharacterParamData(ud.m_charaData.character_id, false).lp;
				ht2["diff_lp"] = ed.lp - origin_lp;
				ht[cnt++] = ht2;
			}
			string s = RaJsonUtil.encode(ht);

			MLDebug.Action(()=>{ });
			return s;
		}

		/// <summary>
		/// Pairs playerList[i] with tankList[i] and skips inactive vehicle entries; the character
		/// lookup gives the tank id.
		/// </summary>
		public string RESULT_GetJSON_TANK()
		{
			Hashtable ht = new Hashtable();
			int cnt = 0;
			for(int i = 0; i < AIFightEngine.tankList.Count; i++)
			{
				CHARADATA_AI ed = AIFightEngine.playerList[i];
				CHARADATA_AI ed2 = AIFightEngine.tankList[i];
				var ud		= Battle2Util.GetUnitData(ed.unit_guid);
				if(!ed2.active())
					continue;
				var ht2	= new Hashtable();
				ht2["user_tank_id"] = ud.m_charaData.tankData.tank_id;
				if(ed2.dead)
				{
					ht2["state"] = 0;
				}
				else
				{
					ht2["state"] = 1;
				}
				ht2["lp"] = ed2.lp;
				int lp = Global.param.user.GetUserTankData(ud.m_charaData.tankData.tank_id, true).lp;
				ht2["diff_lp"] = (ed2.lp - lp);
				ht[cnt++] = ht2;
			}
			string s = RaJsonUtil.encode(ht);
			MLDebug.Action(()=>{ });
			return s;
		}

		/// <summary>
		/// JSONの取得
		/// </summary>
		public string RESULT_GetJSON_TANKSHELL()
		{
			Hashtable ht = new Hashtable();
			int cnt = 0;
			for(int i = 0; i < AIFightEngine.tankList.Count; i++)
			{
				CHARADATA_AI e = AIFightEngine.tankList[i];

				if(e.shellEntry == null)
				{
					continue;
				}

				foreach(SKILL sk in e.shellEntry)
				{
					string sid = sk.sid;
					int nw = sk.count;
					int od = Battle2DB.GetCount_shell(e.id, sid);
					
					var ht2	= new Hashtable();
					ht2["user_tank_id"] = e.id;
					ht2["tank_shell_id"] = sid;
					ht2["diff_num"] = (nw - od);
					ht2["num"] = nw;
					ht[cnt++] = ht2;
				}
			}

			string s = RaJsonUtil.encode(ht);
			MLDebug.Action(()=>{ });
			return s;
		}

		/// <summary>
		/// JSONの取得
		/// </summary>
		public string RESULT_GetJSON_TANKPARTS()
		{
			Hashtable ht = new Hashtable();
			int cnt = 0;
			for(int i = 0; i < AIFightEngine.tankList.Count; i++)
			{
				CHARADATA_AI e = AIFightEngine.tankList[i];
				if(e.weaponStat == null)			
				{
					continue;
				}
				foreach(WEAPON_STAT wp in e.weaponStat)
				{
					long lid = wp.lid;
					string sid = wp.sid;
					int nw = wp.bullet_num;
					if(Battle2DB.Check_TankParts(lid, sid))
					{
						int od = Battle2DB.GetBulletNum(lid);
						if(nw != -1)
						{
							var ht2				= new Hashtable();
							ht2["user_tank_parts_id"] = lid;
							ht2["diff_bullet_num"] = (nw - od);
							ht2["bullet_num"] = nw;
							ht[cnt++] = ht2;
						}
					}
				}
			}
			string s = RaJsonUtil.encode(ht);
			MLDebug.Action(()=>{ });
			return s;
		}

		/// <summary>
		/// JSONの取得
		/// </summary>
		public string RESULT_GetJSON_TOOL()
		{
			Hashtable ht = new Hashtable();
			int cnt = 0;
			List<SKILL> itemlist	= AIFightEngine.getItemList();
			if(itemlist == null || itemlist.Count == 0)
			{
				return string.Empty;
			}
			/// ソース上は「アイテムリスト」だが、アイテムと名乗っているが格段やるせないが、これはスキルリストだ
			foreach(SKILL tl in itemlist)
			{
				if(tl == null)
				{
					continue;
				}
				string sid = tl.sid;
				if(string.IsNullOrEmpty(sid))
				{
					continue;
				}
				long lid = Battle2DB.Get_user_tool_id(sid);
				int nw = tl.count;
				int od = Battle2DB.GetCount_tool(lid);
				
				if(nw != od)
				{
					var ht2				= new Hashtable();
					ht2["user_tool_id"] = lid;
					ht2["diff_num"] = (nw - od);
					ht2["num"] = nw;
					ht[cnt++] = ht2;
				}
			}
			string s = RaJsonUtil.encode(ht);
			MLDebug.Action(()=>{ });
			return s;
		}

		/// <summary>
		/// JSONの取得
		/// </summary>
		public string RESULT_GetJSON_TANKOTHER()
		{
			Hashtable ht = new Hashtable();
			int cnt = 0;
			for(int i = 0; i < 4; i++)
			{
				List<SKILL> sl	= AIFightEngine.getOtherList(i);
				foreach(SKILL sk in sl)
				{
					if(sk.count != 0)		continue;
					
					var ht2				= new Hashtable();
					ht2["user_tank_other_id"] = sk.pid;
					ht[cnt++] = ht2;
				}
			}
			string s = RaJsonUtil.encode(ht);
			MLDebug.Action(()=>{ });
			return s;
		}

		/// <summary>
		/// 乗り物に乗る
		/// </summary>
		public void Ride(BattleUnit ud, bool bRide)
		{
		    // Enemies throw; units that are not ALIVE are ignored for riding and report false for
		    // IsRide.
		    if(!ud.bPlayerOrEnemy)			throw new Exception();
			if(ud.m_alive != Battle2.ALIVEDEAD.ALIVE)		return;
			int ei			= AIFightInterpreter.GetEngineIndexByUnit(ud);
			AIFightEngine.ride(ei, bRide);
		}
		public bool IsRide(BattleUnit ud)
		{
			if(!ud.bPlayerOrEnemy)			throw new Exception();
			if(ud.m_alive != Battle2.ALIVEDEAD.ALIVE)		return false;
			int ei			= AIFightInterpreter.GetEngineIndexByUnit(ud);
			return AIFightEngine.isRide(ei);
		}

        #region tutorial判定セット

        /// <summary>
        /// The three flags are all on for the first setup, only the first for the second setup, and
        /// all off on reset.
        /// </summary>
        internal void SetTutorial_1()
        {
			AIFightEngine.setTutorial(true, true, true);
        }

        internal void SetTutorial_2()
        {
			AIFightEngine.setTutorial(true, false, false);
        }

        internal void ResetTutorial()
        {
			AIFightEngine.setTutorial(false, false, false);
        }
		#endregion

		/// <summary>
		/// フィールド上で戦車弾の取得
		/// </summary>
		public Dictionary<string,int> Get_TankShellList(BattleUnit ud)
		{
			// Reads the character entry's shellEntry; a repeated sid makes Dictionary.Add throw.
			CHARADATA_AI cd	= AIFightInterpreter.GetEngineCharaDataByUnit(ud, false);
			if(cd == null)		return null;
			Dictionary<string, int> dict = new Dictionary<string, int>();
			foreach(SKILL sk in cd.shellEntry)
			{
				dict.Add(sk.sid, sk.count);
			}
			return dict;
		}
		
		/// <summary>
		/// スキル、アイテム、戦車弾の変更情報をローカルデータへフィードバックする
		/// </summary>
		public void UpdateNumOfSkillToolShellToLocal()
		{
			foreach(var ud in Battle2Info.plyrData.charas)
			{
				MLLocalCharaData.CHARADATA lcd	= MLLocalCharaData.Get(ud.memberType);
				if(lcd == null || lcd.skillrest_list == null)
					continue;
				for(int xxI=0;xxI<1000;xxI++)
				{
					bool rsc	= false;
					foreach(var kv in lcd.skillrest_list)
					{
						var oc		= GetSkillCount(ud.unit, kv.Key);
						if(oc == null)
							continue;
						
						if(kv.Value != oc.Value)
						{
							lcd.skillrest_list[kv.Key]		= oc.Value;
							rsc	= true;
							break;
						}
					}
					if(!rsc)
					{
						break;
					}
				}
				
			}
		}
		/// <summary>
		/// スキル、アイテム、戦車弾の現在値を返す
		/// </summary>
		public int? GetSkillCount(BattleUnit ud, long user_character_skill_id)
		{
			// Returns 0 for enemies, units without character data, or id 0; returns null when the
			// engine list has no skill with that skill_id.
			if(!ud.bPlayerOrEnemy || ud.m_charaData == null || user_character_skill_id == 0)
				return 0;

			string sd		= Battle2DB.Get_skill_detail_id(user_character_skill_id);
			string sid		= Battle2DB.Get_skill_id(user_character_skill_id);
			int ei			= AIFightInterpreter.GetEngineIndexByUnit(ud);
			List<SKILL> sl  = AIFightEngine.getSkillList(ei, UNIT_TYPE.PLAYER);
			var fs			= sl.Find((i) => { return i.skill_id == sid; });
			if(fs != null)
				return fs.count;
			return null;
		}
		public int GetShellCount(BattleUnit ud, string shell_id)
		{
			int ei	= AIFightInterpreter.GetEngineIndexByUnit(ud);
			List<SKILL> sl = AIFightEngine.getShellList(ei);
			var fs	= sl.Find((i) => { return i.sid == shell_id; });
			if(fs != null)
				return fs.count;
			return 0;
		}

		/// <summary>
		/// Returns the weapon's bullet count from the character or vehicle entry; any missing piece
		/// gives 0.
		/// </summary>
		public int GetWeaponCount(BattleUnit ud, long user_weapon_id, bool bTank)
		{
			CHARADATA_AI cd	= null;
			int ei			= AIFightInterpreter.GetEngineIndexByUnit(ud);

			if(!ud.bPlayerOrEnemy || ud.m_charaData == null)		{ return 0; }
			
			if(bTank)
			{
				if(ud.m_charaData.tankData == null)					{ return 0; }
				cd			= AIFightInterpreter.GetEngineCharaDataByUnit(ud, true);
			}
			else
			{
				cd			= AIFightInterpreter.GetEngineCharaDataByUnit(ud, false);
			}
			if(cd == null)									{ return 0; }
			var fw			= cd.weaponStat.Find((i) => { return i.lid == user_weapon_id; });
			if(fw == null)									{ return 0;	}
			return fw.bullet_num;
		}

		public int GetItemCount(string item_id)
		{
			List<SKILL> sl		= AIFightEngine.getItemList();
			if(sl == null || sl.Count == 0)
			{
				return 0;
			}
			var fs	= sl.Find((i) => { return i.sid == item_id; });
			if(fs == null)
			{
				return 0;
			}
			return fs.count;
		}

		public long GetSelectWeapon(BattleUnit ud)
		{
			CHARADATA_AI cd = null;

			if(!ud.bPlayerOrEnemy || ud.m_charaData == null)		{ return 0; }
			
			cd			= AIFightInterpreter.GetEngineCharaDataByUnit(ud, ud.m_bGetInTank);
			if(cd == null)										{ return 0; }

			// Returns the lid of the engine's selected weapon in the entry chosen by the unit's
			// riding flag.
			WEAPON_STAT aiws = cd.weaponStat[cd.selectWeapon];
			if(aiws == null)		{ return 0; }
			return aiws.lid;
		}

		public long GetSelectWeapon(BattleUnit ud, int index)
		{
			CHARADATA_AI cd	= null;

			if(!ud.bPlayerOrEnemy || ud.m_charaData == null)		{ return 0; }
			
			cd			= AIFightInterpreter.GetEngineCharaDataByUnit(ud, ud.m_bGetInTank);
			if(cd == null)										{ return 0; }
			// An index outside weaponStat returns 0.
			if(index < 0 || cd == null || cd.weaponStat == null || index >= cd.weaponStat.Count)
			{
				return 0;
			}
			WEAPON_STAT aiws = cd.weaponStat[index];
			if(aiws == null)		{ return 0; }
			return aiws.lid;
		}

		public long GetSelectTankWeapon(BattleUnit ud)
		{
			CHARADATA_AI cd	= null;

			if(!ud.bPlayerOrEnemy || ud.m_charaData == null || ud.m_charaData.tankData == null)
			{
				return 0;
			}
			
			cd			= AIFightInterpreter.GetEngineCharaDataByUnit(ud, true);
			if(cd == null)										{ return 0; }
			
			// An out-of-range selection returns 0 instead of indexing.
			if(cd.weaponStat == null || cd.selectWeapon < 0 || cd.selectWeapon >= cd.weaponStat.Count)
			{
				return 0;
			}
			WEAPON_STAT aiws = cd.weaponStat[cd.selectWeapon];
			if(aiws == null)		{ return 0; }

			return aiws.lid;
		}

		public long GetSelectCharaWeapon(BattleUnit ud)
		{
			CHARADATA_AI cd	= null;
			
			if(!ud.bPlayerOrEnemy || ud.m_charaData == null)		{ return 0; }
			
			cd			= AIFightInterpreter.GetEngineCharaDataByUnit(ud, false);
			if(cd == null)										{ return 0; }

			if(cd.weaponStat == null || cd.selectWeapon < 0 || cd.selectWeapon >= cd.weaponStat.Count)
			{
				return 0;
			}
			WEAPON_STAT aiws = cd.weaponStat[cd.selectWeapon];
			if(aiws == null)		{ return 0; }

			return aiws.lid;
		}


		/// <summary>
		/// 中断再開時の設定を行う
		/// </summary>
		public void SetContinue()
		{
			/// ここに現在のパラメータを設定
			AIFightEngine.contParamSet();

            /// 二重に入れちゃダメだろ><
			m_saveData.Clear();
			// After Clear, exactly one prepared snapshot exists, which Renew keeps and rebuilds,
			// so entry 0 reflects the resumed engine state.
			RecordItemsForSync(true);
			Renew();
			
			/// プレイヤーキャラクターが乗り終えているか
			UpdatePlayerRideInfo();
		}

        // DEBUG : 
        public void SetDbgEscape(bool bOK)
        {
            AIFightEngine.setEscapeGarranty(bOK);
        }

		/// <summary>
		/// A kill counts when its drop count is 0 or more.
		/// </summary>
		public bool HasAnyMonsterBeKilled()
		{
			foreach(var mk in AIFightEngine.killEnemy)
			{
				if(mk.dropitem >= 0)
					return true;
			}
			return false;
		}

		public void SetAddMonstermode(Battle2DbgGUI.ADDMONSTERMODE mode)
		{
		}
		public void SetDigTest(bool b)
		{
		}

		public BattleUnit GetUnitDataForAddingMonster(int engineIndex)
		{
			// Reuses the first enemy unit that is not ALIVE. It receives the engine index, a fresh
			// guid shared with the engine entry, and the engine group. Returns null when no such
			// unit exists.
			BattleUnit i = Battle2Info.roundData.units.Find(
				(_i) => { return !_i.bPlayerOrEnemy && _i.m_alive != Battle2.ALIVEDEAD.ALIVE; });
			if(i != null)
			{
				i.engine_index = engineIndex;
				i.m_monsterData.guid = AIFightEngine.enemyList[engineIndex-10].unit_guid = System.Guid.NewGuid();
				i.m_monsterData.group = AIFightEngine.enemyList[engineIndex - 10].groupArea;
			}
			return i;
		}

		public void Fight_Skip (MonoBehaviour mono)
		{
			// The flag is set before the coroutine starts so IsDone_Fight_Skip reports false until
			// the coroutine finishes.
			m_running_fight_skip		= true;
			mono.StartCoroutine(_fight_skip(mono));
		}
		public bool m_running_fight_skip;
		/// <summary>
		/// Waits for the shutter animation and one extra frame, then runs the engine's skip
		/// coroutine. It snapshots the result, finishes the round, clears the log and marks the
		/// battle over.
		/// </summary>
		public IEnumerator _fight_skip (MonoBehaviour mono)
		{
			while(!Battle2SkipShutter.V.PLAY_IS_DONE())
			{
				yield return null;
			}
			yield return null;
			yield return mono.StartCoroutine(AIFightEngine.Fight_Skip_CO(1));
			RecordItemsForSync(false);
			AIFightEngine.roundEndCalc();
			AIFightEngine.logClear();
			m_bBattleEnd	= true;
			m_running_fight_skip		= false;
			yield break;
		}
		public bool IsDone_Fight_Skip()
		{
			if(!m_running_fight_skip)
			{
				return true;
			}
			return false;
			
		}


		/// <summary>
		/// True when there are no kills, or when every entry has up_gold -1, the same marker the
		/// reward totals skip.
		/// </summary>
		public bool CheckIfAllEnemiesEscaped()
		{
			if(AIFightEngine.killEnemy != null)
			{
				foreach(var ek in AIFightEngine.killEnemy)
				{
					if(ek.up_gold != -1f)
						return false;
				}
			}
			return true;
		}

		/// <summary>リタイア時の計算に使うパラメータセット</summary>
		public void GetContinueParameters(out float defenceRate, out int monsterAve)
		{
			double hp			= 0;
			double hp_max		= 0;
			AIFightEngine.enemyList.ForEach((i) => {
				if(!i.dead && i.active())
				{
					hp			+= i.hp;
					hp_max		+= i.hp_max;
				}
			});
			AIFightEngine.killEnemy.ForEach((i) => {
				hp_max			+= i.hp_max;
			});
			// Percent of total enemy max HP taken away, counting living active enemies' HP and max
			// HP plus killed enemies' max HP. Example: 30 of 100 left and one killed enemy with
			// 100 max gives (1-30/200)*100 = 85.
			defenceRate		= (float)((1-hp/hp_max)*100d);
			int totallevel	= 0;
			int count		= 0;
			AIFightEngine.enemyList.ForEach((i) => {
				if(!i.dead && i.active())
				{
					totallevel			+= i.level;
					++count;
				}
			});
			// Integer average level of living active enemies; with none left, count is 0 and the
			// division throws DivideByZeroException.
			monsterAve					= totallevel/count;
		}

	}
}
