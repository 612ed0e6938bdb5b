/*
 * Two static entry points. CheckWinOrLosing compares each side's alive state. Fight turns the
 * current unit of Battle2Coordinator's round controller into an EngineLogParser. Fight reads its
 * inputs from Battle2Info, Battle2DB and the round controller's dbg_ fields. Its result is one
 * action entry followed by damage or log entries per target and hit; a command type with no
 * matching branch, or a missing master row, leaves the parser with nothing added.
 */
using System;
using System.Collections.Generic;
using Battle2;

namespace Battle2AI {
/// <summary>
/// Debug-only fight resolver: it builds an EngineLogParser for the current unit from random rolls and
/// debug overrides, not from the fight engine.
/// </summary>
public class AIFightEngine_OLD
{

	/// <summary>
	/// The player side is checked first, so if both sides report DEAD the result is LOSE, not WIN.
	/// UNDECIDED is returned only when neither side does.
	/// </summary>
	public static	WINLOSE		CheckWinOrLosing()
	{
		
		if( Battle2Info.plyrData.CheckAnyAlive() == ALIVEDEAD.DEAD ) {
			return WINLOSE.LOSE;
		} else if( Battle2Info.enemyData.CheckAnyAlive() == ALIVEDEAD.DEAD ) {
			return WINLOSE.WIN;
		}
		return WINLOSE.UNDECIDED;
	}

	/// <summary>
	/// Player units act on Battle2Info.inputcmd, enemies pick a random row of their battle table.
	/// Every branch calls AddPlayerAction before the per-target AddDamage/AddDamageLog calls.
	/// </summary>
	public static EngineLogParser		Fight()
	{
		// The acting unit comes from the round controller, while the command is the shared
		// Battle2Info.inputcmd.
		BattleUnit	selfunit = Battle2Coordinator.V.m_roundcntl.m_curUnit;
		INPUTCOMMAND		cmd;
		List<int> 			tgt_unitindexes;
		
		
		
		cmd = Battle2Info.inputcmd;
		tgt_unitindexes = cmd.Get_Targets();
		
		EngineLogParser	rv = new EngineLogParser( selfunit );
		
		
		if( selfunit.bPlayerOrEnemy == true ) {

			// Debug kill-all ignores the command. One action entry lists every living enemy
			// (bPlayerOrEnemy false), then each gets one AddDamage entry with 1000 in the place
			// where normal hits pass 10.
			if( Battle2Coordinator.V.m_roundcntl.dbg_unitPlayerCommand == DBG_UNITCOMMAND.KILL_THEM_ALL ) {
				List<int>	tgt_unitindexes_ALL = new List<int>();
				Battle2Info.roundData.units.ForEach( i=>{
					if(
						( !i.bPlayerOrEnemy )
						&&
						( i.m_alive == ALIVEDEAD.ALIVE )
					){
						tgt_unitindexes_ALL.Add( i.index );
					}
				});
				rv.AddPlayerAction( null, tgt_unitindexes_ALL, 1 );
				foreach( int unit_index in tgt_unitindexes_ALL ) {
					rv.AddDamage( null, unit_index, 1, 1000, false, false, MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN );
				}
			} else if( cmd.command == COMMANDTYPE.ATTACK ) {
				// Both counts default to 1 for when no master row is found. Inside a tank the
				// shell row is used before the parts row; on foot the character weapon row is
				// used.
				int		tgtnumoftime=1;
				int		numoftime=1;
				
				
				if( selfunit.m_bGetInTank ) {
					NR_parts_mst_tank_parts	mst_tank_parts = cmd.Get_mst_tank_parts();
					NR_parts_mst_tank_shell	mst_tank_shell = cmd.Get_mst_tank_shell();
					if( mst_tank_shell != null ) {
						tgtnumoftime = mst_tank_shell.attack_target_type;
						numoftime = Random.Range( mst_tank_shell.attack_count_min, mst_tank_shell.attack_count_max+1 );
					} else if( mst_tank_parts != null ) {
						tgtnumoftime = mst_tank_parts.attack_target_type;
						numoftime = Random.Range( mst_tank_parts.attack_count_min, mst_tank_parts.attack_count_max+1 );
					}
				} else {
					NR_parts_mst_character_weapon	mst_weapon = cmd.Get_mst_character_weapn();
					if( mst_weapon != null ) {
						tgtnumoftime = mst_weapon.attack_target_type;
						numoftime = Random.Range( mst_weapon.attack_count_min, mst_weapon.attack_count_max+1 );
					}
				}
				// Clamp, then debug override: a rolled 0 becomes 1, and any dbg_attackCount above
				// 0 replaces the roll. For example, a roll of 3 with dbg_attackCount 5 logs five
				// hits per target.
				if( 1 > numoftime ) {
					numoftime = 1;
				}
				if( Battle2Coordinator.V.m_roundcntl.dbg_attackCount > 0 ) {
					numoftime = Battle2Coordinator.V.m_roundcntl.dbg_attackCount;
				}
				
				rv.AddPlayerAction( null, tgt_unitindexes, numoftime );
				// The outer loop is hits and the inner loop is targets, so entries interleave by
				// hit: two hits on targets A and B log A, B, A, B. A null target list still gets
				// its action entry but no damage entries.
				for( int j=0; j<numoftime; j++ ) {
					if( tgt_unitindexes != null ) {
						foreach( int unit_index in tgt_unitindexes ) {
							int		dmg = 1;
							// dbg_playerOdds 0 forces every hit to the miss form (0, true, false),
							// and 100 forces the hit form (10, false, true). Any other value
							// misses when Random.GetMod(3) is 0 and otherwise takes the hit form.
							switch( Battle2Coordinator.V.m_roundcntl.dbg_playerOdds ) {
							case 0:
								rv.AddDamage( null, unit_index, dmg, 0,   true,  false, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN );
								break;
							case 100:
								rv.AddDamage( null, unit_index, dmg, 10, false,  true, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
								break;
							default:
								bool	isMiss = ( Random.GetMod(3) == 0 );
								if( isMiss ) {
									rv.AddDamage( null, unit_index, dmg, 0,   true,  false, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
								} else {
									bool	isCritical = ( Random.GetMod(3) == 0 );
									rv.AddDamage( null, unit_index, dmg, 10, false,  true, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
								}
								break;
							}
						}
					}
				}
				
			} else if( cmd.command == COMMANDTYPE.SKILL ) {
				// A skill with no master row adds nothing to rv; the item branch below behaves the
				// same.
				NR_parts_mst_skill_detail	mst_skill = cmd.Get_mst_skill_detail();
				if( mst_skill != null ) {
					TARGETSELTYPE	tgtsel = cmd.Get_TargetMode();
					// Against enemies, skills and items deal damage. Otherwise they go through
					// AddDamageLog, which marks the effect.
					if( tgtsel.playerEnemy == PLAYERENEMY.ENEMY ) {
						List<int>	tgt_units = cmd.Get_Targets();
						int tgtnumoftime = 1;
						rv.AddPlayerAction( null, tgt_units, tgtnumoftime );
						if( tgt_units != null ) {
							foreach( int unit_index in tgt_units ) {
								rv.AddDamage( null, unit_index, 1, 10, false, false, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
							}
						}
					} else {
						List<int>	tgt_units = cmd.Get_Targets();
						rv.AddPlayerAction( null, tgt_units, 1 );
						if( tgt_units != null ) {
							foreach( int unit_index in tgt_units ) {
								rv.AddDamageLog( null, unit_index, 1, false );
							}
						}
					}
				}
			} else if( cmd.command == COMMANDTYPE.ITEM ) {
				NR_parts_mst_tool	mst_tool = cmd.Get_mst_tool();
				if( mst_tool != null ) {
					TARGETSELTYPE	tgtsel = cmd.Get_TargetMode();
					if( tgtsel.playerEnemy == PLAYERENEMY.ENEMY ) {
						List<int>	tgt_units = cmd.Get_Targets();
						int tgtnumoftime = 1;
						rv.AddPlayerAction( null, tgt_units, tgtnumoftime );
						if( tgt_units != null ) {
							foreach( int unit_index in tgt_units ) {
								rv.AddDamage( null, unit_index, 1, 10, false, false, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
							}
						}
					} else {
						List<int>	tgt_units = cmd.Get_Targets();
						rv.AddPlayerAction( null, tgt_units, 1 );
						if( tgt_units != null ) {
							foreach( int unit_index in tgt_units ) {
								rv.AddDamageLog( null, unit_index, 1, false );
							}
						}
					}
				}
			} else if( cmd.command == COMMANDTYPE.RUN ) {
				// Escape success is a coin flip on Random.GetMod(2) and is carried in the
				// AddDamageLog flag. The target is read from Battle2Info.roundData.GetCurUnit().
				bool	isSuccessful = ( Random.GetMod(2) == 0 );
				int tgt_unit_index = Battle2Info.roundData.GetCurUnit().index;
				rv.AddPlayerAction( null, new List<int>(){ tgt_unit_index }, 1 );
				rv.AddDamageLog( null, Battle2Info.roundData.GetCurUnit().index, 1, isSuccessful );
			} else if( cmd.command == COMMANDTYPE.GUARD ) {
				// Guard logs the current unit against itself with 0 where escape passes 1, and its
				// flag is always false.
				int tgt_unit_index = Battle2Info.roundData.GetCurUnit().index;
				rv.AddPlayerAction( null, new List<int>(){ tgt_unit_index }, 1 );
				rv.AddDamageLog( null, Battle2Info.roundData.GetCurUnit().index, 0, false );
			}
			
		} else {
			// 敵キャラは"敵ＡＩテーブルマスタ"を参照する。
			NR_parts_mst_enemy	enemy_mst = Battle2DB.Get_EnemyData( selfunit.m_monsterData.enemy_id );
			string 			battle_id = enemy_mst.battle_id;					// ENEMYDATAの戦闘配列数
			int 				numactions = Battle2DB.Get_NumOfActions_InBattleData( battle_id );
			// action_number is 1-based: the roll from 0 is shifted up by one before the
			// battle-data row is looked up, so a roll of 0 selects row 1.
			int				action_number = Random.Range( 0, numactions ) + 1;
			Battle2DB.BattleActionData	data = Battle2DB.Get_BattleDataByNum( battle_id, action_number );
			string			battle_action_id = data.battle_action_id;
			NR_parts_mst_battle_action	battle_action = Battle2DB.Get_BattleAction( battle_action_id );
			// The enemy hit count stays 1 unless dbg_attackCount is above 0; the clamp below keeps
			// it at least 1.
			int				tgtnumoftime = 1;
			
			// Enemy kill-all mirrors the player version: it targets every living player unit and
			// uses action_number for the action entry.
			if( Battle2Coordinator.V.m_roundcntl.dbg_unitEnemyCommand == DBG_UNITCOMMAND.KILL_THEM_ALL ) {
				List<int>	tgt_unitindexes_ALL = new List<int>();
				Battle2Info.roundData.units.ForEach( i=>{
					if(
						( i.bPlayerOrEnemy )
						&&
						( i.m_alive == ALIVEDEAD.ALIVE )
					){
						tgt_unitindexes_ALL.Add( i.index );
					}
				});
				rv.AddMonsterAction( null, action_number, tgt_unitindexes_ALL, 1 );
				foreach( int unit_index in tgt_unitindexes_ALL ) {
					rv.AddDamage( null, unit_index, 1, 1000, false, false, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
				}
			} else {
				
				if( tgtnumoftime < 1 ) {
					tgtnumoftime = 1;
				}
				if( Battle2Coordinator.V.m_roundcntl.dbg_attackCount > 0 ) {
					tgtnumoftime = Battle2Coordinator.V.m_roundcntl.dbg_attackCount;
				}
				var l_plydata = Battle2Info.plyrData.GetAllAliveUnits();
				// Exactly one living player is picked; if Random.Select returns null, no entries
				// are added.
				List<BattleUnit>	tgt_players = Random.Select( l_plydata, 1 );
				if( tgt_players != null ) {
					int tgtactionid=action_number;
					// When dbg_enemy_action_id is set, it replaces the rolled action number in the
					// action entry only; the damage rolls do not depend on it.
					if( Battle2Coordinator.V.m_roundcntl.dbg_enemy_action_id != null ) {
						tgtactionid = (int)Battle2Coordinator.V.m_roundcntl.dbg_enemy_action_id;
					}
					
					List<int>	tgt_units_foraction = new List<int>(){ tgt_players[0].index };
					rv.AddMonsterAction( null, tgtactionid, tgt_units_foraction, tgtnumoftime );
					foreach( int unit_index in tgt_units_foraction )
					{
						// Here the target loop is outside and the hit loop inside, and
						// dbg_enemyOdds plays the role dbg_playerOdds has for players.
						for( int j=0; j<tgtnumoftime; j++ )
						{
							int		dmg = 1;
							switch( Battle2Coordinator.V.m_roundcntl.dbg_enemyOdds ) {
							case 0:
								rv.AddDamage( null, unit_index, dmg, 0,   true,  false, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
								break;
							case 100:
								rv.AddDamage( null, unit_index, dmg, 10, false,  true, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
								break;
							default:
								bool	isMiss = ( Random.GetMod(3) == 0 );
								if( isMiss ) {
									rv.AddDamage( null, unit_index, dmg, 0,   true,  false, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
								} else {
									bool	isCritical = ( Random.GetMod(3) == 0 );
									rv.AddDamage( null, unit_index, dmg, 10, false,  true, global::MLConstantEnum.STATUS_ABNORMAL.NONE, ABNORMAL_PHASE.UNKNOWN  );
								}
								break;
							}
						}
					}
				}
			}
			
		}
		
		return rv;

	}
}
}
