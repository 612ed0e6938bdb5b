/*
 * Turns battle events into a timed queue of presentation steps on one sequencer. Each public PLAY_
 * method appends instant steps (OrderI), polled steps (OrderW) or plain waits to m_seq, and Update
 * hands each frame to that sequencer. The private I_, W_, CI_ and CW_ methods are the step bodies:
 * they receive elapsed time t and an optional parameter, mostly act when t is 0 and, when waiting,
 * end themselves with SetTerminate or TerminateSelf once a unit, the camera, the UI or the shutter
 * reports done. A few PLAY_ methods also act at enqueue time, before earlier queued steps have
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Battle2;

public class Battle2SequencePlay : MonoBehaviour {
	/// <summary>
	/// Single step queue shared by every PLAY_ method, so steps from separate calls run one after
	/// another in the order they were queued.
	/// </summary>
	SimpleSequencerWparam m_seq;

	/// <summary>
	/// Each accessor reads the coordinator singleton when called, so a step that runs later uses
	/// whatever manager is registered at that moment, not at queue time.
	/// </summary>
	Battle2StageManager m_stageMan { get { return Battle2Coordinator.V.m_stageMan; } }
	Battle2CameraManager m_camMan { get { return Battle2Coordinator.V.m_camMan; } }
	Battle2TeamManager m_teamMan { get { return Battle2Coordinator.V.m_teamMan; } }
	Battle2EnemyManager m_enemyMan { get { return Battle2Coordinator.V.m_enemyMan; } }
	Battle2UIManager m_uiMan { get { return Battle2Coordinator.V.m_uiMan; } }
	Battle2LoadInstantStage m_ldInsStg { get { return Battle2Coordinator.V.m_ldInsStg; } }
	Battle2ABLoadMonsters m_abloadMons { get { return Battle2Coordinator.V.m_abloadMons; } }
	Battle2InstantMonsters m_instmonst { get { return Battle2Coordinator.V.m_instmonst; } }
	Battle2AIRoundControl m_roundcntl { get { return Battle2Coordinator.V.m_roundcntl; } }
	Battle2UnitAction m_unitAct { get { return Battle2Coordinator.V.m_unitAct; } }
	Battle2CameraPlay2 m_camPlay { get { return Battle2Coordinator.V.m_camPlay; } }

	/// <summary>
	/// The queue is created here, so PLAY_ methods called before this component's Start would find
	/// m_seq null.
	/// </summary>
	void Start () {
		m_seq = new SimpleSequencerWparam();
	}

	void Update () {
		m_seq.Update();
	}

	/// <summary>
	/// Written by the PLAY_PLAYER_WEAPON_CHANGE_AT_INPUT step on its first call and read on its
	/// later polls; as a field it keeps its value between calls.
	/// </summary>
	bool bWeaponChanged;

	/// <summary>
	/// True only when the queue is empty, every unit is idle and the damage number icons have
	/// finished; camera motion may still be running.
	/// </summary>
	public bool m_isDone {
		get {
			return    m_seq.IsDone()
					&&Battle2Util._checkAllIdle()
					&&Battle2.UnitDamageNumIcons.IsDone()
			;
		}
	}

	/// <summary>
	/// Same as m_isDone, but also requires the camera player to have finished its current move.
	/// </summary>
	public bool m_isDone_w_Camera {
		get {
			return    m_seq.IsDone()
					&&Battle2Util._checkAllIdle()
					&&Battle2.UnitDamageNumIcons.IsDone()
					&&m_camPlay.IsDone()
			;
		}
	}

	public void PLAY_INIT()
	{
		// A single instant step that starts the battle-opening camera.
		m_seq.OrderI( (float t,object o) => {
			m_camPlay.BATTLESTART();
		},null,"PLAY_INIT"
		);
	}

	/// <summary>
	/// Normal-group opening: after one second the shutter opens with a close-up of all enemies, a
	/// third of a second later the command UI opens, the enemy gauge starts once the camera tool is
	/// done, and then the first player takes the attack position as the camera zooms out.
	/// </summary>
	public void PLAY_START_ZAKO() {
		m_seq.OrderWait(1);
		m_seq.OrderI( I_SHUTTER_OPEN );
			m_seq.OrderI( CI_OPENING_ZAKO );
		m_seq.OrderWait(0.33333334f);
		m_seq.OrderI( I_COMMAND_OPEN );
			m_seq.OrderW( CW_WAIT_FOR_CAMERATOOL );
			m_seq.OrderI( I_START_ZAKOGAGE );

			m_seq.OrderI( CI_OPENING_ZOOMOUT );
			m_seq.OrderI( CW_WAIT_FOR_CAMERATOOL);

		m_seq.OrderWait(1);
	}


	/// <summary>
	/// Boss opening, like PLAY_START_ZAKO but with a boss close-up and a wanted poster step that
	/// holds the queue until the poster closes or ten seconds pass, before the command UI opens.
	/// </summary>
	public void PLAY_START_WANTED() {
		m_seq.OrderWait(1);
		m_seq.OrderI( I_SHUTTER_OPEN );
			m_seq.OrderI( CI_OPENING_BOSS );
			m_seq.OrderW( W_WANTEDPOSTER );
		m_seq.OrderI( I_COMMAND_OPEN );
			m_seq.OrderI( CW_WAIT_FOR_CAMERATOOL );
			m_seq.OrderI( I_START_BOSSGAGE );

			m_seq.OrderI( CI_OPENING_ZOOMOUT );
			m_seq.OrderI( CW_WAIT_FOR_CAMERATOOL);

		m_seq.OrderWait(1);
	}


	/// <summary>
	/// Reopens the shutter, the command UI and the enemy gauge, with a third of a second between
	/// them and a one-second wait at each end.
	/// </summary>
	public void PLAY_RESTORE_AFTER_INPUT() {
		m_seq.OrderWait(1);
		m_seq.OrderI( I_SHUTTER_OPEN );
		m_seq.OrderWait(0.33333334f);
		m_seq.OrderI( I_COMMAND_OPEN );
		m_seq.OrderWait(0.33333334f);
		m_seq.OrderI( I_START_ZAKOGAGE );
		m_seq.OrderWait(1);
	}



	/// <summary>
	/// Queues only a wait taken from the wait settings; bPlayerOrEnemy is not read.
	/// </summary>
	public void PLAY_START_SURPRISEATTACK( bool bPlayerOrEnemy ) {
		m_seq.OrderWait(Battle2Util.Get_WaitSetting().time_PLAY_START_SURPRISEATTACK);
	}

	public void PLAY_INPUTCOMMAND() {
		m_seq.OrderI( CI_CHANGE_FOCUS );
	}


	/// <summary>
	/// Moves the acting player to an attack position. A unit already in attack mode replays it.
	/// Otherwise a free left or right slot is used if one exists; if not, the unit from
	/// GetBackwardPlayerForNextAttacker is sent to wait and curud takes the side lr it reports. The
	/// wait move is queued before the attack move, and the camera refocus always comes last.
	/// </summary>
	public void PLAY_PLAYER_SET_ATTACKPOISITION( Battle2AI.BattleUnit curud ) {
		if( curud.bPositionModeAttack ) {
			m_seq.OrderI( I_PLAYER_SET_ATTACKPOSITION, curud );
		} else {
			Battle2.LEFTRIGHT lr;
			if( Battle2Util.IsAvailabePlayerAttackPosition( out lr ) ) {
				curud.positioMode = lr==Battle2.LEFTRIGHT.LEFT?
									Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION
									:Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION;
				m_seq.OrderI( I_PLAYER_SET_ATTACKPOSITION, curud );
			} else {
				Battle2AI.BattleUnit ud2 = Battle2Util.GetBackwardPlayerForNextAttacker( out lr );
				ud2.positioMode = Battle2AI.PLAYERPOSITIONMODE.WAITING;
				m_seq.OrderI( I_PLAYER_SET_WAITPOSITION, ud2 );
				curud.positioMode = lr==Battle2.LEFTRIGHT.LEFT?
									Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION
									:Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION;
				m_seq.OrderI( I_PLAYER_SET_ATTACKPOSITION, curud );
			}
		}

		m_seq.OrderI( CI_CHANGE_FOCUS, curud );
	}


	public void PLAY_HIDE_PLAYERS_WO_CUR( Battle2AI.BattleUnit curud ) {
		// Queues one hide step per living player unit other than curud; enemies and units not
		// ALIVE are skipped, and if none qualify nothing is queued.
		foreach( var ud in Battle2Info.roundData.units ){
			if( ud.bPlayerOrEnemy==false ) continue;
			if( ud==curud ) continue;
			if( ud.m_alive!=ALIVEDEAD.ALIVE ) continue;
			// Copy for the closure so each queued step hides its own unit rather than whatever the
			// loop variable holds when the step runs.
			var _ud = ud;
			m_seq.OrderI( (float t,object o) => {
				m_unitAct.HIDE( _ud );
			}
			,null,"PLAY_HIDE_PLAYERS_WO_CUR"
			);
		}
	}


	/// <summary>
	/// Order matters: the unit backs out fully, the ride flag flips, the camera refocuses, and only
	/// after it has walked forward and is idle does it take its attack position.
	/// </summary>
	public void PLAYER_RIDEONOFF_TANK( Battle2AI.BattleUnit ud ) {
		m_seq.OrderW( W_PLAYER_BACKWARD, ud );
		m_seq.OrderI( I_CHANGE_RIDE_FLAG, ud );
		m_seq.OrderI( CI_CHANGE_FOCUS, ud );
		m_seq.OrderW( W_PLAYER_FORWARD, ud );
		m_seq.OrderI( I_PLAYER_SET_ATTACKPOSITION, ud );
	}

	/// <summary>
	/// ShowText and ShowGuageAnimation run now, at enqueue time, ahead of any earlier queued steps;
	/// only the refocus and the half-second wait are queued, and the refocus is queued even when ud
	/// is null.
	/// </summary>
	public void PLAY_ENEMY_FORWARD( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( CI_CHANGE_FOCUS, ud );
		if( ud!=null) {
			m_uiMan.ShowText( ud.index );
			m_uiMan.ShowGuageAnimation( ud.index );
		}
		m_seq.OrderWait( 0.5f );
	}
	public void PLAY_ENEMY_BACKWARD( Battle2AI.BattleUnit ud ) {
	}

	/// <summary>
	/// Front camera, a one-sixth second pause, then the attack, after which the queue holds until
	/// the camera tool is done.
	/// </summary>
	public void PLAY_PLAYER_ATTACK_FRONT( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( CI_FRONT_ACTION_PLAYER, ud );
		m_seq.OrderWait(.16666667f);
		m_seq.OrderI( I_PLAYER_ATTACK, ud );

		m_seq.OrderW( CW_WAIT_FOR_CAMERATOOL );
	}
	/// <summary>
	/// Unlike the front version, no camera wait is queued, so following steps can start while the
	/// camera is still moving.
	/// </summary>
	public void PLAY_PLAYER_ATTACK_BACK( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( CI_REAR_ACTION_PLAYER, ud );
		m_seq.OrderWait(.16666667f);
		m_seq.OrderI( I_PLAYER_ATTACK, ud );
	}

	/// <summary>
	/// For each ATTACK entry in loglist, one waiting step equips the weapon picked by log.p1,
	/// starts the attack on its first call and ends once the unit is idle, so hits play one after
	/// another. Weapon ids are resolved now, at enqueue time, and other log types are skipped. The
	/// queue then waits for the camera tool.
	/// </summary>
	public void PLAY_PLAYER_TANK_MULTI_ATTACK( Battle2AI.BattleUnit ud, List<Battle2AI.AIFightEngine.LOG_LIST> loglist ) {
		m_seq.OrderI( CI_FRONT_ACTION_PLAYER, ud );
		m_seq.OrderWait(.16666667f);

		foreach( var log in loglist ) {
			if( log.param!= Battle2AI.AIFightEngine.LP.ATTACK ) continue;
			var user_tank_id = Battle2.AIFightQuery.GetSelectWeapon( ud, log.p1 );
			m_seq.OrderW( (float t,object o) => {
				ud.user_tank_weapon_id = user_tank_id;
				if( t==0 ){
					m_unitAct.ATTACK( ud );
				} else {
					m_seq.SetTerminate( Battle2Util._checkIdle( ud ) );
				}
			}
			,null,"PLAY_PLAYER_TANK_MULTI_ATTACK"
			);
		}
		m_seq.OrderW( CW_WAIT_FOR_CAMERATOOL );
	}

	/// <summary>
	/// Like the tank version, but every attack is preceded by a weapon swap step. The weapon id is
	/// written to ud right away so the model lookup can use it, then written again inside the
	/// attack step. An entry whose user weapon data, master data or model is missing queues
	/// nothing. The text is cleared before and after.
	/// </summary>
	public void PLAY_PLAYER_CHARA_MULTI_ATTACK( Battle2AI.BattleUnit ud, List<Battle2AI.AIFightEngine.LOG_LIST> loglist ) {
		m_seq.OrderI( CI_FRONT_ACTION_PLAYER, ud );
		m_seq.OrderWait(.16666667f);

		m_seq.OrderI( I_MSGDEL );

		foreach( var log in loglist ) {
			if( log.param!= Battle2AI.AIFightEngine.LP.ATTACK ) continue;
			var user_weapon_id = Battle2.AIFightQuery.GetSelectWeapon( ud, log.p1 );
			string model = null;
			ud.user_character_weapon_id = user_weapon_id;
			var wepo = Global.param.user.GetUserCharacterWeaponData( user_weapon_id );
			if( wepo!=null ){
				var weff = Global.param.master.GetMstCharacterWeaponData( wepo.character_weapon_id );
				if( weff!=null ){
					model = weff.model;
				}
			}

			if( model==null ) continue;
			m_seq.OrderW( (float t,object o) => {
				// Swaps the visible weapon model only for a unit on foot and refreshes the player
				// UI, then holds the queue until more than half a second has passed so the swap is
				// seen before the attack.
				if( t==0 ){
					if( ud.m_bGetInTank==false ){
						ud.m_charaData.control.CHANGEWEAPON_QUICKTIME( model );
					}
					ud.UpdatePlayerUI();
				}
				else if( t>0.5f ){
					m_seq.TerminateSelf();
				}
			}
			,null,"PLAY_PLAYER_CHARA_MULTI_ATTACK_1"
			);

			m_seq.OrderW( (float t,object o) => {
				ud.user_character_weapon_id = user_weapon_id;
				if( t==0 ){
					m_unitAct.ATTACK( ud );
				} else {
					m_seq.SetTerminate( Battle2Util._checkIdle( ud ) );
				}
			}
			,null,"PLAY_PLAYER_CHARA_MULTI_ATTACK_2"
			);
		}

		m_seq.OrderW( CW_WAIT_FOR_CAMERATOOL );

		m_seq.OrderI( I_MSGDEL );
	}


	/// <summary>
	/// Shows the animal action description, runs the action with the given outcome and waits until
	/// it reports done. On failure, the fail message is appended to the queue when the action
	/// finishes, so it plays after anything already queued behind this step.
	/// </summary>
	public void PLAY_PLAYER_ANIMAL_DIG( Battle2AI.BattleUnit ud, bool bSuccess ) {
		m_seq.OrderI( I_MSG, Battle2.AnimalInput.m_description, "PLAY_PLAYER_ANIMAL_DIG_1" );
		m_seq.OrderW( (float t,object o) => {
			if( t==0 ){
				m_unitAct.ANIMAL( ud, bSuccess );
			} else {
				if( m_unitAct.ANIMAL_isDone( ud )&&bSuccess==false ){
					m_seq.OrderI( I_MSG, Battle2.AnimalInput.m_desctiption_fail, "PLAY_PLAYER_ANIMAL_DIG_2" );
				}
				m_seq.SetTerminate( m_unitAct.ANIMAL_isDone( ud ) );
			}
		}
		,null,"PLAY_PLAYER_ANIMAL_DIG"
		);
	}
	/// <summary>
	/// Same as the dig step but always run as a success, with no failure message.
	/// </summary>
	public void PLAY_PLAYER_ANIMAL_PISS( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( I_MSG, Battle2.AnimalInput.m_description, "PLAY_PLAYER_ANIMAL_PISS" );
		m_seq.OrderW( (float t,object o) => {
			if( t==0 ){
				m_unitAct.ANIMAL( ud, true );
			} else {
				m_seq.SetTerminate( m_unitAct.ANIMAL_isDone( ud ) );
			}
		}
		,null,"PLAY_PLAYER_ANIMAL_PISS"
		);
	}

	/// <summary>
	/// Queues the enemy attack, a wait for its attack effect to fire (capped at three seconds by
	/// W_ENEMY_ATTACK_EFFECT), then the monster attack camera.
	/// </summary>
	public void PLAY_ENEMY_ATTACK( Battle2AI.BattleUnit ud, Battle2AI.AIFightEngine.LOG_LIST group_at ) {
		// 味方全体攻撃エフェクトの対象者を絞り込み
		if( group_at!=null&& group_at.param==Battle2AI.AIFightEngine.LP.GROUP_AT&& group_at.p1>0 ){
			// Only for a GROUP_AT entry with p1 above zero: target_players is rebuilt from scratch
			// with the unitIndex of each living player character. Any other attack keeps its
			// existing targets.
			if( ud.m_monsterData!=null ){
				ud.m_monsterData.target_players.Clear();
				Battle2Info.plyrData.charas.ForEach( i => {
					if( i.charaAlive==Battle2.ALIVEDEAD.ALIVE ){
						ud.m_monsterData.target_players.Add( i.unitIndex );
					}
				});
			}
		}

		m_seq.OrderI( I_ENEMY_ATTACK, ud );
		m_seq.OrderW( W_ENEMY_ATTACK_EFFECT, ud );
		m_seq.OrderI( CI_ATTACK_MONSTER, ud );
	}

	public void PLAY_ENEMY_NONE( Battle2AI.BattleUnit ud, float wait=5 ) {
		// The debug text is queued only when debug messages are on; the monster's action message
		// follows if it has one. The default wait is five seconds, and a wait of zero or less
		// queues none.
		if( Battle2DbgGUI.V.m_showDbgMessage ) m_seq.OrderI( I_MSG, "何もしない" );
		string msg = (ud.m_monsterData==null?null:ud.m_monsterData.battle_action_message);
		if( string.IsNullOrEmpty( msg )==false ){
			m_seq.OrderI( I_MSG, msg, "PLAY_ENEMY_NONE" );
		}

		if( wait>0 ) m_seq.OrderWait( wait );
	}

	/// <summary>
	/// md is read without a null check here, so ud must carry monster data. The action message uses
	/// I_MSGEVER; with none, a STAND label appears only when the debug GUI is in use.
	/// </summary>
	public void PLAY_ENEMY_STAND( Battle2AI.BattleUnit ud ) {
		Battle2.MONSTERDATA md = ud.m_monsterData;
		string msg = md.battle_action_message;
		if( string.IsNullOrEmpty( msg ) == false ) {
			m_seq.OrderI( I_MSGEVER, msg, "PLAY_ENEMY_STAND" );
		} else if( MLDebugPrimary.USE_DEBUG_GUI.m_use ) {
			m_seq.OrderI( I_MSG, "STAND" );
		}
		
		m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_ENEMY_STAND );
		m_seq.OrderI( I_MSGDEL );
	}

	/// <summary>
	/// Shows the monster's own message or a built run-away line, hides its gauge and starts the run
	/// motion, waits, clears the text, and only as the last step sets the unit to ALIVEDEAD.NONE,
	/// after the run has played.
	/// </summary>
	public void PLAY_ENEMY_RUN( Battle2AI.BattleUnit ud ) {
		Battle2.MONSTERDATA md = ud.m_monsterData;
		string msg = md.battle_action_message;
		if( string.IsNullOrEmpty( msg ) == false ) {
			m_seq.OrderI( I_MSGEVER, msg, "PLAY_ENEMY_RUN" );
		} else {
			m_seq.OrderI( I_MSG, ud.name + "は逃げ出した！", "PLAY_ENEMY_RUN_2" );
		}

		m_seq.OrderI( I_ENEMY_RUN, ud );
		m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_ENEMY_RUN );
		m_seq.OrderI( I_MSGDEL );
		m_seq.OrderI( (float t,object o ) => {
			ud.m_alive = ALIVEDEAD.NONE;
		},null,"PLAY_ENEMY_RUN_3");
	}

	public void PLAY_ENEMY_RUN_FAILD( Battle2AI.BattleUnit ud ) {
		// Accepts a null unit or missing monster data; then only the wait and the text clear are
		// queued.
		string msg = (ud==null||ud.m_monsterData==null?null:ud.m_monsterData.battle_action_message_ng);
		if( string.IsNullOrEmpty( msg ) == false ) {
			m_seq.OrderI( I_MSGEVER, msg, "PLAY_ENEMY_RUN_FAILD" );
		}

		m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_ENEMY_RUN_FAILD );
		m_seq.OrderI( I_MSGDEL );
	}

	/// <summary>
	/// Shows the action message, or the motion mode as text under the debug GUI, then holds the
	/// queue until the unit's OTHER action reports done before clearing the text.
	/// </summary>
	public void PLAY_ENEMY_OTHER( Battle2AI.BattleUnit ud ) {
		Battle2.MONSTERDATA md = ud.m_monsterData;
		string msg = (md==null?null:md.battle_action_message);
		if( string.IsNullOrEmpty( msg ) == false ) {
			m_seq.OrderI( I_MSGEVER, msg, "PLAY_ENEMY_OTHER" );
		} else if( MLDebugPrimary.USE_DEBUG_GUI.m_use ) {
			m_seq.OrderI( I_MSG, ""+md.battle_motion_mode );
		}

		m_seq.OrderW( W_ENEMY_OTHER, ud );
		m_seq.OrderI( I_MSGDEL );
	}

	/// <summary>
	/// Only starts the skill; PLAY_PLAYER_SKILL_WAIT queues the matching wait, so other steps can
	/// be placed between the two.
	/// </summary>
	public void PLAY_PLAYER_SKILL( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( I_PLAYER_SKILL, ud );
	}

	public void PLAY_PLAYER_SKILL_WAIT( Battle2AI.BattleUnit ud ) {
		m_seq.OrderW( W_PLAYER_SKILL_DONE, ud );
	}


	/// <summary>
	/// Only starts the item use; PLAY_PLAYER_ITEM_WAIT queues the matching wait.
	/// </summary>
	public void PLAY_PLAYER_ITEM( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( I_PLAYER_ITEM, ud );
	}

	public void PLAY_PLAYER_ITEM_WAIT( Battle2AI.BattleUnit ud ) {
		m_seq.OrderW( W_PLAYER_ITEM_DONE, ud );
	}

    /// <summary>
    /// Starts the guard and holds the queue until GUARD_isDone reports true.
    /// </summary>
    public void PLAY_PLAYER_GUARD( Battle2AI.BattleUnit ud ) {
        m_seq.OrderW( W_PLAYER_GUARD, ud );
    }


	public void PLAY_DEAD_IF_NEEDED() {
		m_seq.OrderI( I_DEAD_IF_NEEDED );
	}

	/// <summary>
	/// Checked when the step runs, not when it is queued: units no longer ALIVE, without a game
	/// object, or already in the KILLED motion are skipped, so a running death motion is not
	/// restarted.
	/// </summary>
	public void PLAY_KILLED( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( (float t,object o) => {
			if( t==0 ){
				if( ud.m_alive!=ALIVEDEAD.ALIVE ) return;
				if( ud.m_gobj==null ) return;
				if( ud.motionType==Battle2AI.UNITMOTIONTYPE.KILLED ) return;
				m_unitAct.DEAD( ud );
			}
		}
		,null,"PLAY_KILLED"
		);
	}

	/// <summary>
	/// On the first call, shows the protect UI from the unit in the log to the unit at engine index
	/// dp.log.p1 when both have character data; the step then holds the queue for about 0.2
	/// seconds.
	/// </summary>
	public void PLAY_PLAYER_COVER( Battle2AI.BattleUnit ud, Battle2AI.EngineLogParser.LogParam dp ) {
		m_seq.OrderW( (float t,object o) => {
			if( t==0 ){
				Battle2AI.BattleUnit tnud = Battle2AI.AIFightInterpreter.GetUnitByEngineIndex( dp.log.p1 );
				if( dp.GetUnitFromLog()!=null && dp.GetUnitFromLog().m_charaData!=null &&
					tnud!=null && tnud.m_charaData!=null
				){
					m_uiMan.Protect( dp.GetUnitFromLog().m_charaData.character_id, tnud.m_charaData.character_id );
				}
			}
			else {
				m_seq.SetTerminate( t>0.2f );
			}
		}
		,null,"PLAY_PLAYER_COVER"
		);
	}

	/// <summary>
	/// Queues the rear-of-player camera; the step does not read ud.
	/// </summary>
	public void PLAY_CAMERA_TO_ENEMY( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( CI_CHANGE_PLAYER_REAR, ud );
	}

	/// <summary>
	/// Both run methods ignore ud and only show text with waits from the wait settings.
	/// </summary>
	public void PLAY_PLAYER_RUN_SUCCESS( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( I_MSG, Battle2.MsgProvider.BATTLE_MESSAGE_ESCAPE_SUCCESS );
		m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_PLAYER_RUN_SUCCESS );
	}
	/// <summary>
	/// Shows two messages in turn, each held for its own wait setting.
	/// </summary>
	public void PLAY_PLAYER_RUN_FAILD( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( I_MSG, Battle2.MsgProvider.BATTLE_MESSAGE_ESCAPE_SUCCESS );
		m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_PLAYER_RUN_FAILD_1 );
		m_seq.OrderI( I_MSG, Battle2.MsgProvider.BATTLE_MESSAGE_ESCAPE_FAIL );
		m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_PLAYER_RUN_FAILD_2 );
	}
	

	public void PLAY_PLAYER_DAMAGE( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( I_PLAYER_DAMAGE, ud );
	}

	public void PLAY_ENEMY_DAMAGE( Battle2AI.BattleUnit ud ) {
		m_seq.OrderI( I_ENEMY_DAMAGE, ud );
	}
	/// <summary>
	/// Only for ATTACK log entries: takes the hit effect and sound from the tank part chosen by
	/// log.p1 for the attacking unit. The step writes them onto the target before DAMAGE plays;
	/// other log types queue nothing.
	/// </summary>
	public void PLAY_ENEMY_DAMAGE_FOR_TANKMULTIATTACK( Battle2AI.BattleUnit ud, Battle2AI.EngineLogParser.LogParam actionset ) {
		if( actionset.IsLogParam( Battle2AI.AIFightEngine.LP.ATTACK ) ){
			var user_tank_weapon_id = Battle2.AIFightQuery.GetSelectWeapon( actionset.GetUnitFromLog(), actionset.log.p1 );
			var upartsData = Global.param.user.GetUserTankPartsData( user_tank_weapon_id );
			string hit_eff, hit_se, dummy;
			Battle2.EffectAction.GetEffectAndSE_Tank( upartsData, out dummy, out hit_eff, out dummy, out hit_se );
			m_seq.OrderI( (float t,object o) => {
				ud.opponent_effect = hit_eff;
				ud.opponent_effect_se = hit_se;
				if( t==0 ) {
					m_unitAct.DAMAGE( ud );
				}
			}
			,null,"PLAY_ENEMY_DAMAGE_FOR_TANKMULTIATTACK"
			);
		}
	}
	/// <summary>
	/// Character counterpart of the method above; the weapon comes from the user character weapon
	/// data.
	/// </summary>
	public void PLAY_ENEMY_DAMAGE_FOR_CHARAMULTIATTACK( Battle2AI.BattleUnit ud, Battle2AI.EngineLogParser.LogParam actionset ) {
		if( actionset.IsLogParam( Battle2AI.AIFightEngine.LP.ATTACK ) ){
			var user_chara_weapon_id = Battle2.AIFightQuery.GetSelectWeapon( actionset.GetUnitFromLog(), actionset.log.p1 );
			var upartsData = Global.param.user.GetUserCharacterWeaponData( user_chara_weapon_id );
			string hit_eff, hit_se, dummy;
			// ヒットエフェクトは一つしか持てない
			Battle2.EffectAction.GetEffectAndSE_Chara( upartsData, out dummy, out hit_eff, out dummy, out hit_se );
			m_seq.OrderI( (float t,object o) => {
				ud.opponent_effect = hit_eff;
				ud.opponent_effect_se = hit_se;
				if( t==0 ) {
					m_unitAct.DAMAGE( ud );
				}
			}
			,null,"PLAY_ENEMY_DAMAGE_FOR_CHARAMULTIATTACK"
			);
		}
	}

	/// <summary>
	/// Nothing is queued for a null unit or damage param. The icons object is created only when the
	/// step runs and is handed this component.
	/// </summary>
	public void PLAY_PLAYER_DAMAGE_NUMICONS2( Battle2AI.BattleUnit i_ud, Battle2AI.EngineLogParser.DamageParam i_dp ) {
		var ud = i_ud;
		var dp = i_dp;
		if( ud==null ) return;
		if( dp==null ) return;

		var action = new Action<float,object>( (float t,object o) => {
			Battle2.UnitDamageNumIcons friendicons = new Battle2.UnitDamageNumIcons();
			friendicons.ACTION( ud, dp, this );
		}
		);
		m_seq.OrderI( action, null, "PLAY_PLAYER_DAMAGE_NUMICON2" );
	}
	/// <summary>
	/// A DAMAGE entry with p2 equal to 1 first queues the critical camera on the hit enemy; the
	/// number icons are queued in every case.
	/// </summary>
	public void PLAY_ENEMY_DAMAGE_NUMICONS2( Battle2AI.BattleUnit i_ud, Battle2AI.EngineLogParser.DamageParam i_dp ) {
		var ud = i_ud;
		var dp = i_dp;
		if( ud==null ) return;
		if( dp==null ) return;

		if( dp.IsLogParam(Battle2AI.AIFightEngine.LP.DAMAGE) && dp.log.p2==1 ) {
			var action1 = new Action<float,object>( (float t,object o) => {
				CI_ENEMY_CRITICAL( t, ud );
			}
			);
			m_seq.OrderI( action1, null, "PLAY_ENEMY_DAMAGE_NUMICON2_1" );
		}

		var action = new Action<float,object>( (float t,object o) => {
			Battle2.UnitDamageNumIcons enemyicons = new Battle2.UnitDamageNumIcons();
			enemyicons.ACTION( ud, dp, this );
		}
		);
		m_seq.OrderI( action, null, "PLAY_ENEMY_DAMAGE_NUMICONS2_2" );
	}

	/// <summary>
	/// Holds the queue until the 2D play finishes, up to ten seconds.
	/// </summary>
	public void PLAY_PLAYER_DAMAGE_WAIT() {
		m_seq.OrderW( W_PLAYER_DAMAGE_WAIT );
	}
	public void PLAY_2DPLAY_WAIT() {
		m_seq.OrderW( W_2DPLAY_WAIT );
	}

	/// <summary>
	/// Player-only: enemies and null return without queuing. ATTACKED sets and RECOVERED clears the
	/// state flag, on the tank's set while riding and on the character's set otherwise, then
	/// refreshes the UI.
	/// </summary>
	public void PLAY_PLAYER_ABNORMAL( Battle2AI.BattleUnit iud, MLConstantEnum.STATUS_ABNORMAL istate, Battle2AI.ABNORMAL_PHASE iphase ){
		if( iud==null||iud.bPlayerOrEnemy==false ) return;
		var ud = iud;
		var state = istate;
		var phase = iphase;
		var action = new Action<float,object> ( (float t,object o) => {
			// UNKNOWN ends the step at once; the other phases update the state and then hold the
			// queue for one second.
			if( t==0f ){
				if( phase==Battle2AI.ABNORMAL_PHASE.UNKNOWN ){
					m_seq.TerminateSelf();
				} else if( phase==Battle2AI.ABNORMAL_PHASE.ATTACKED ){
					if( ud.m_bGetInTank ){
						ud.m_unitParam.abn_tank.Set( istate, true );
					} else {
						ud.m_unitParam.abn.Set( istate, true );
					}

					ud.UpdatePlayerUI();
				} else if( phase==Battle2AI.ABNORMAL_PHASE.RECOVERED ){
					if( ud.m_bGetInTank ){
						ud.m_unitParam.abn_tank.Set( istate, false );
					} else {
						ud.m_unitParam.abn.Set( istate, false );
					}
		
					ud.UpdatePlayerUI();
				}
			} else if( t>=1f ){
				m_seq.TerminateSelf();
			}
		}
		);
		m_seq.OrderW( action, null, "PLAY_PLAYER_ABNORMAL" );
	}
	/// <summary>
	/// Enemy counterpart: players and null are ignored, the flag is always written to abn, UNKNOWN
	/// ends at once and the other phases hold the queue for one second.
	/// </summary>
	public void PLAY_ENEMY_ABNORMAL( Battle2AI.BattleUnit iud, MLConstantEnum.STATUS_ABNORMAL istate, Battle2AI.ABNORMAL_PHASE iphase ){
		if( iud==null||iud.bPlayerOrEnemy==true ) return;
		var ud = iud;
		var state = istate;
		var phase = iphase;
		var action = new Action<float,object> ( (float t,object o) => {
			if( t==0f ){
				if( phase==Battle2AI.ABNORMAL_PHASE.UNKNOWN ){
					m_seq.TerminateSelf();
				} else if( phase==Battle2AI.ABNORMAL_PHASE.ATTACKED ){
					ud.m_unitParam.abn.Set( istate, true );
					ud.UpdatePlayerUI();
				} else if( phase==Battle2AI.ABNORMAL_PHASE.RECOVERED ){
					ud.m_unitParam.abn.Set( istate, false );
					ud.UpdatePlayerUI();
				}
			} else if( t>=1f ){
				m_seq.TerminateSelf();
			}
		}
		);
		m_seq.OrderW( action, null, "PLAY_ENEMY_ABNORMAL" );
	}

	/// <summary>
	/// Equips the weapon if needed, only for a unit on foot, and refreshes the UI; no wait follows.
	/// </summary>
	public void PLAY_PLAYER_WEAPON_CHANGE( Battle2AI.BattleUnit ud ){
		if( ud.bPlayerOrEnemy==false ) return;
		var action = new Action<float,object> ( (float t,object o) => {
			if( t==0f ){
				if( ud.m_bGetInTank==false ) ud.m_charaData.control.SETWEAPON_IFNEED();
				ud.UpdatePlayerUI();
			}
		}
		);
		m_seq.OrderI( action, null, "PLAY_PLAYER_WEAPON_CHANGE" );
	}
	/// <summary>
	/// When SETWEAPON_IFNEED reports a change, the step holds for more than one second so the swap
	/// is seen; otherwise it finishes on its next poll. The callback, if given, runs as the step
	/// ends. For a unit in a tank, bWeaponChanged keeps its earlier value.
	/// </summary>
	public void PLAY_PLAYER_WEAPON_CHANGE_AT_INPUT( Battle2AI.BattleUnit ud, Action callback ){
		if( ud.bPlayerOrEnemy==false ) return;
		var action = new Action<float,object> ( (float t,object o) => {
			if( t==0f ){
				if( ud.m_bGetInTank==false ) bWeaponChanged = ud.m_charaData.control.SETWEAPON_IFNEED();
				ud.UpdatePlayerUI();
			} else {
				if( bWeaponChanged ){
					if( t>1f ){
						if( callback!=null ) callback();
						m_seq.TerminateSelf();
					} else {
						m_seq.RepeatSelf();
					}
				} else {
					if( callback!=null ) callback();
					m_seq.TerminateSelf();
				}
			}
		}
		);
		m_seq.OrderW( action, null, "PLAY_PLAYER_WEAPON_CHANGE" );
	}

	/// <summary>
	/// Player characters only. The step shows SP recovery when log p2 is 1 and HP recovery for any
	/// other value.
	/// </summary>
	public void PLAY_PLAYER_RECOVER( Battle2AI.EngineLogParser.LogParam dp ) {
		Battle2AI.BattleUnit ud = dp.GetUnitFromLog();
		if( ud==null ) return;
		if( ud.bPlayerOrEnemy==false ) return;
		if( ud.m_charaData==null ) return;
		m_seq.OrderI( (float t,object o ) => {
			if( t==0 ){
				if( dp.log.p2==1 ){
					m_uiMan.RecoverySP( ud.m_charaData.character_id );
				} else {
					m_uiMan.RecoveryHP( ud.m_charaData.character_id );
				}
			}
		}
		,null,"PLAY_PLAYER_RECOVER"
		);
	}

	/// <summary>
	/// Same guards as PLAY_PLAYER_RECOVER; shows the revival effect for the character.
	/// </summary>
	public void PLAY_PLAYER_RESURECT( Battle2AI.EngineLogParser.LogParam dp ) {
		Battle2AI.BattleUnit ud = dp.GetUnitFromLog();
		if( ud==null ) return;
		if( ud.bPlayerOrEnemy==false ) return;
		if( ud.m_charaData==null ) return;
		m_seq.OrderI( (float t,object o ) => {
			if( t==0 ){
				m_uiMan.RecoveryRevival( ud.m_charaData.character_id );
			}
		}
		,null,"PLAY_PLAYER_RESURECT"
		);
	}

	/// <summary>
	/// Shows status recovery only when log p2 is -1; for other values the queued step does nothing.
	/// </summary>
	public void PLAY_PLAYER_RECOVER_FROM_ABNORMAL( Battle2AI.EngineLogParser.LogParam dp ) {
		Battle2AI.BattleUnit ud = dp.GetUnitFromLog();
		if( ud==null ) return;
		if( ud.bPlayerOrEnemy==false ) return;
		if( ud.m_charaData==null ) return;
		m_seq.OrderI( (float t,object o ) => {
			if( t==0 && dp.log.p2==-1 ){
				m_uiMan.RecoveryStatus( ud.m_charaData.character_id );
			}
		}
		,null,"PLAY_PLAYER_RECVOER_FROM_ABNORMAL"
		);
	}
	/// <summary>
	/// Shows the miss marker at ud.index; a null unit queues nothing.
	/// </summary>
	public void PLAY_DISPMISS( Battle2AI.BattleUnit ud ) {
		if( ud==null ) return;
		m_seq.OrderI( (float t,object o ) => {
			if( t==0 ){
				m_uiMan.DisplayMiss( ud.index );
			}
		}
		,null,"PLAY_DISSKISS"
		);
	}

	/// <summary>
	/// Closes the shutter, waits 0.2 seconds, then shows the loading screen;
	/// PLAY_OPEN_SHUTTER_FOR_SKIP undoes these in reverse order.
	/// </summary>
	public void PLAY_CLOSE_SHUTTER_FOR_SKIP() {
		m_seq.OrderI( I_SHUTTER_CLOSE );
		m_seq.OrderWait(.2f);
		m_seq.OrderI( (float t,object o) => {
			MLLoading.Show(false);
		}
		,null,"PLAY_CLOSE_SHUTTER_FOR_SKIP"
		);
	}

	public void PLAY_OPEN_SHUTTER_FOR_SKIP() {
		m_seq.OrderI( (float t,object o) => {
			MLLoading.Hide(false);
		}
		,null,"PLAY_OPEN_SHUTTER_FOR_SKIP"
		);
		m_seq.OrderI( I_SHUTTER_OPEN );
		m_seq.OrderWait(.2f);
	}

	public void PLAY_PASSIVE_SKILLEFFCT( Battle2AI.BattleUnit ud, string skill_detail_id ) {
		if( ud==null||ud.bPlayerOrEnemy==false ) return;
		m_seq.OrderI( (float t,object o) => {
			if( ud.m_bGetInTank ){
				if( ud.m_charaData!=null &&ud.m_charaData.tankData!=null &&ud.m_charaData.tankData.control!=null ){
					ud.m_charaData.tankData.control.PASSIVESKILL_EFFECT( skill_detail_id );
				}
			} else {
				if( ud.m_charaData!=null &&ud.m_charaData.control!=null ){
					ud.m_charaData.control.PASSIVESKILL_EFFECT( skill_detail_id );
				}
			}

		}
		,null,"PLAY_PASSIVE_SKILLEFFECT"
		);
	}

	/// <summary>
	/// Plays the sound immediately rather than queuing it, so it can sound before earlier queued
	/// steps.
	/// </summary>
	public void PLAT_SE( string id ){
		AudioManager.PlaySE( id );
	}

	/// <summary>
	/// First waits until every monster has no game object, is in state NONE or is inactive. It then
	/// closes the command UI, plays the scene mask, poses the unit m_winner holds at call time,
	/// grays out and closes the shutter, with 1.5-second holds.
	/// </summary>
	public void PLAY_PLAYER_WIN() {
		m_seq.OrderW( (float t,object o) => {
			var allMonstersGone = Battle2Info.enemyData.monsters.TrueForAll( i => ( i.gobj==null||i.monsterAlive==Battle2.ALIVEDEAD.NONE||i.gobj.activeSelf==false ) );
			m_seq.SetTerminate( allMonstersGone );
		}
		,null,"PLAY_PLAYER_WIN"
		);
		m_seq.OrderI( I_COMMAND_CLOSE );
		m_seq.OrderW( CW_WINLOSE_SCN_MASK );
			m_seq.OrderI( CI_WIN_POSE, m_roundcntl.m_winner );
		m_seq.OrderW( W_GRAYOUT );

		m_seq.OrderWait(1.5f);
		m_seq.OrderI( I_SHUTTER_CLOSE );

		m_seq.OrderWait(1.5f);
	}

	/// <summary>
	/// Waits for the battle-end exchange, then for the result screen to close, then 1.5 seconds.
	/// </summary>
	public void PLAY_DISPLAYRESULT(){
		m_seq.OrderW( W_COM_BATTLEEND );
		m_seq.OrderW( W_SHOWRESULT );
		m_seq.OrderWait( 1.5f );
	}

	/// <summary>
	/// Starts the death motion of every character with a control and waits for battle end. It then
	/// shows the defeat message for the lose_defeatMsgTime setting and plays the lose pose of the
	/// unit m_loser holds at call time.
	/// </summary>
	public void PLAY_PLAYER_LOSE() {
		m_seq.OrderI( (float t,object o) => {
			Battle2Info.plyrData.charas.ForEach( i => {
				if( i.control!=null ) i.control.DEAD();
			});
		}
		,null,"PLAY_PLAYER_LOSE"
		);
		m_seq.OrderW( W_COM_BATTLEEND );
		m_seq.OrderI( I_MSG, Battle2.MsgProvider.BATTLE_MESSAGE_TOTAL_DEFEAT );
		m_seq.OrderWait( Battle2Util.Get_CameraScenarioSetting().lose_defeatMsgTime );
		m_seq.OrderI( I_MSGDEL );

		m_seq.OrderW( CW_WINLOSE_SCN_MASK );
			m_seq.OrderI( CI_LOSE_POSE, m_roundcntl.m_loser );
		m_seq.OrderW( W_GRAYOUT );

		m_seq.OrderWait(1.5f);
		m_seq.OrderI( I_SHUTTER_CLOSE );
		m_seq.OrderWait(1.5f);
	}

	public void PLAY_DISPLAYCONTINUE() {
		m_seq.OrderI( I_DISPLAY_CONTINUE );
	}

	/// <summary>
	/// Fades to gray and back, each step waiting for the fade to report done.
	/// </summary>
	public void PLAY_NONCONTINUE() {
		m_seq.OrderW( W_GRAYOUT );
		m_seq.OrderW( W_GRAYIN );
	}

	/// <summary>
	/// Closes the shutter and waits for battle end, then shows the result screen.
	/// </summary>
	public void PLAY_UNDEFINED_RESULT() {
		m_seq.OrderI( I_SHUTTER_CLOSE );
		m_seq.OrderW( W_COM_BATTLEEND );
		m_seq.OrderWait(1.5f);
		m_seq.OrderW( W_SHOWRESULT );
		m_seq.OrderWait( 1.5f );
	}

	/// <summary>
	/// Same as PLAY_UNDEFINED_RESULT but stops before the result screen.
	/// </summary>
	public void PLAY_UNDEFINED_SKIPRESULT() {
		m_seq.OrderI( I_SHUTTER_CLOSE );
		m_seq.OrderW( W_COM_BATTLEEND );
		m_seq.OrderWait(1.5f);
	}

	public void PLAY_ENEMY_ADD( Battle2AI.BattleUnit ud, Battle2AI.AIFightEngine.LOG_LIST log ) {
		// Returns early on a null unit, monster data or log. During the player action phase, the
		// add messages come from Battle2DB instead of the monster data.
		if( ud==null||ud.m_monsterData==null||log==null ) return;
		Battle2.MONSTERDATA md = ud.m_monsterData;
		string msg = md.battle_action_message;
		string msg_ng = md.battle_action_message_ng;

		if( Battle2Info.roundData.roundstate == Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_PROCESS ||
			Battle2Info.roundData.roundstate == Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_END ){
			Battle2DB.GetAddMonsterMessages( md.name, md.enemy_id, out msg, out msg_ng );
		}

		if( string.IsNullOrEmpty( msg ) == false ) {
			m_seq.OrderI( I_MSG, msg, "PLAY_ENEMY_ADD" );
			m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_ENEMY_ADD_1 );
		}

		Battle2AI.BattleUnit ud_baby = null;
		// When log.p1 is 1, the monster list refreshes and the new monster is born now, at enqueue
		// time, from log.p2; only its idle motion and the gauge start are queued. Otherwise the
		// fail message plays with a sound if there is one. The text is cleared at the end either
		// way.
		if( log.p1==1 ) {
			m_uiMan.UpdateMonsterList();
			ud_baby = Battle2Util.BirthMonster( log.p2 );
			m_seq.OrderI( (float t,object o) => {
				m_unitAct.IDLE( ud_baby );
			}
			, null,"PLAY_ENEMY_ADD_2"
			);
			m_seq.OrderI( (float t,object o) => {
				m_uiMan.StartEnemyGage();
			}
			, null,"PLAY_ENEMY_ADD_3"
			);
		} else if( !string.IsNullOrEmpty( msg_ng ) ) {
			m_seq.OrderI( I_MSG, msg_ng );
			m_seq.OrderI( (float t,object o) => {
				AudioManager.PlaySE( "se_003" );
			} );
			m_seq.OrderWait( Battle2Util.Get_WaitSetting().time_PLAY_ENEMY_ADD_2 );
		}
		m_seq.OrderI( I_MSGDEL );
	}















	/// <summary>
	/// Appends a plain wait of t seconds.
	/// </summary>
	public void WAIT( float t )
	{
		m_seq.OrderWait( t );
	}


	////////////////////////////////////////////////////////////////////////
	void I_SHUTTER_OPEN(float t,object param){
		/// 戦闘オープニング開始の暗転を解除
		MLLoading.Hide( false );
		/// ゲームスタート前のカーテン
		Battle2Shutter.OPEN();
	}
	/// <summary>
	/// Ends once the shutter reports open; it does not start the opening.
	/// </summary>
	void W_SHUTTER_OPEN_WAIT(float t,object param){
		m_seq.SetTerminate( Battle2Shutter.IsOpened() );
	}
	/// <summary>
	/// Opens the shutter on the first call and ends once it reports open.
	/// </summary>
	void W_SHUTTER_OPEN(float t,object param){
		if( t==0 ){ 
			Battle2Shutter.OPEN();
		} else {
			m_seq.SetTerminate( Battle2Shutter.IsOpened() );
		}
	}

	/// <summary>
	/// Closes with the BATTLE_FIN type and does not wait for it.
	/// </summary>
	void I_SHUTTER_CLOSE(float t,object param){
		Battle2Shutter.CLOSE( Battle2Shutter.TYPE.BATTLE_FIN );
	}
	void I_COMMAND_OPEN(float t,object param){
		m_uiMan.Open();
	}
	void I_COMMAND_CLOSE(float t,object param){
		m_uiMan.Close();
	}
	/// <summary>
	/// The zako and boss gauge steps start the same enemy gauge.
	/// </summary>
	void I_START_ZAKOGAGE(float t,object param){
		m_uiMan.StartEnemyGage();
	}
	void I_START_BOSSGAGE(float t,object param){
		m_uiMan.StartEnemyGage();
	}
	void W_WANTEDPOSTER(float t,object param){
		// Looks up the wanted entry for the first monster's enemy_id, and with none the step ends
		// at once. Otherwise it opens the poster, whose close callback sets
		// m_wait_for_wantedposter_done, and sets a deadline ten seconds ahead; the step ends when
		// the flag is set or the deadline passes.
		if( t==0 ){
			var enemy_id = Battle2Info.enemyData.monsters[0].enemy_id;
			var wanted = Global.param.master.mst_wanted_list.Find( (k,v) => v.enemy_id==enemy_id );
			if( !wanted.HasValue ){
				m_seq.TerminateSelf();
				return;
			}
			m_wait_for_wantedposter_done = false;
			m_uiMan.Poster( wanted.Value.Value.wanted_id, () => { m_wait_for_wantedposter_done = true; } );
			m_want_time = Time.time + 10.0f;
		}
		if( m_want_time<Time.time ){
			m_seq.TerminateSelf();
		}
		if( m_wait_for_wantedposter_done ){
			m_seq.TerminateSelf();
		} else {
			m_seq.RepeatSelf();
		}
	}
	/// <summary>
	/// Reset when the poster opens and set by its close callback.
	/// </summary>
	bool m_wait_for_wantedposter_done;
	/// <summary>
	/// Time.time after which the poster step stops waiting.
	/// </summary>
	float m_want_time;
	/// <summary>
	/// Ends at once without a unit or unit action. Otherwise it walks the unit forward and, once
	/// idle, turns targeting on through player input when that exists, then ends.
	/// </summary>
	void W_PLAYER_FORWARD(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		if( m_unitAct==null || ud==null ){
			m_seq.TerminateSelf();
			return;
		}

		if( t==0 ){
			m_unitAct.FORWARD( ud );
		} else {
			if( Battle2Util._checkIdle( ud )==true ){
				if( Battle2Coordinator.V.m_roundcntl !=null&&Battle2Coordinator.V.m_roundcntl.m_playerInput!=null ) Battle2Coordinator.V.m_roundcntl.m_playerInput.Target_ON_w_callback();
				m_seq.TerminateSelf();
			} else {
				m_seq.RepeatSelf();
			}
		}
	}
	/// <summary>
	/// Walks the unit back on the first call and repeats until BACKWARD_isDone.
	/// </summary>
	void W_PLAYER_BACKWARD(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		if( t==0 ){
			m_unitAct.BACKWARD( ud );
		} else {
			if( m_unitAct.BACKWARD_isDone( ud ) ){
				m_seq.TerminateSelf();
			} else {
				m_seq.RepeatSelf();
			}
		}
	}

	void I_PLAYER_SET_ATTACKPOSITION(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		// Stamps battleTime as attack_timestamp before the move, on the first call only.
		if( t==0 ){
			ud.attack_timestamp = Battle2Info.battleTime;
			m_unitAct.ATTACKPOSITION( ud );
MLDebug.Action( ()=>{
} );
		}
	}
	void I_PLAYER_SET_WAITPOSITION(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		if( t==0 ){
			m_unitAct.WAITPOSITION( ud );
		}
	}




	/// <summary>
	/// Flips the character's ride flag for player units only, then refreshes the ride info.
	/// </summary>
	void I_CHANGE_RIDE_FLAG(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		if( ud.bPlayerOrEnemy==false ) return;
		ud.m_charaData.bGetInTank = !ud.m_charaData.bGetInTank;
		Battle2.AIFightQuery.UpdatePlayerRideInfo( );
	}

	void I_PLAYER_ATTACK(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		// For an ATTACK action, the weapon chosen by log p1 goes into the tank weapon id while
		// riding and into the character weapon id otherwise; the attack starts either way without
		// waiting.
		if( t==0 ){
			if( ud.actionset!=null && ud.actionset.IsLogParam( Battle2AI.AIFightEngine.LP.ATTACK ) ) {
				if( ud.m_bGetInTank ) {
					ud.user_tank_weapon_id = Battle2.AIFightQuery.GetSelectWeapon( ud, ud.actionset.log.p1 );
				} else {
					ud.user_character_weapon_id = Battle2.AIFightQuery.GetSelectWeapon( ud, ud.actionset.log.p1 );
				}
			}
			m_unitAct.ATTACK( ud );
		}
	}

	/// <summary>
	/// Waiting form of the attack: ends once the unit is idle.
	/// </summary>
	void W_PLAYER_ATTACK(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		if( t==0 ){
			m_unitAct.ATTACK( ud );
		} else {
			m_seq.SetTerminate( Battle2Util._checkIdle( ud ) );
		}
	}


	void I_PLAYER_ITEM(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		if( t==0 ){
			m_unitAct.ITEM( ud );
		}
	}

	/// <summary>
	/// Has no start of its own and only polls ITEM_isDone, so PLAY_PLAYER_ITEM must be queued
	/// before it.
	/// </summary>
	void W_PLAYER_ITEM_DONE(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		if( t!=0 ){
			m_seq.SetTerminate( m_unitAct.ITEM_isDone( ud ) );
		}
	}

	void I_PLAYER_SKILL(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		if( t==0 ){
			m_unitAct.SKILL( ud );
		}
	}
	/// <summary>
	/// Only polls SKILL_isDone, so PLAY_PLAYER_SKILL must be queued before it.
	/// </summary>
	void W_PLAYER_SKILL_DONE(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		if( t!=0 ){
			m_seq.SetTerminate( m_unitAct.SKILL_isDone( ud ) );
		}
	}

	void W_PLAYER_GUARD(float t,object param) {
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;

		if( t == 0 ) {
			m_unitAct.GUARD( ud );
		} else {
			m_seq.SetTerminate( m_unitAct.GUARD_isDone( ud ) );
		}
	}

	/// <summary>
	/// Shows msg and holds for time_PLAY_DISPLAYMSG; the text is not cleared afterwards.
	/// </summary>
	public void PLAY_DISPLAYMSG( string msg ) {
		m_seq.OrderI( I_MSG, msg, "PLAY_DISPLAYMSG" );
		m_seq.OrderWait(Battle2Util.Get_WaitSetting().time_PLAY_DISPLAYMSG);
	}

	public void PLAY_DISPMSG_NOWAIT( string msg ) {
		m_seq.OrderI( I_MSG, msg );
	}
	public void PLAY_DELETEMSG() {
		m_seq.OrderI( I_MSGDEL );
	}
	public void PLAY_DEBUGMSG( string msg ){
		// Runs only when the debug GUI and debug messages are both on; it shows msg with a time of
		// 100, then holds the queue for three seconds.
		if( MLDebugPrimary.USE_DEBUG_GUI.m_use==false ) return;
		if( Battle2DbgGUI.V.m_showDbgMessage==false ) return;
		var action = new Action<float,object> ( (float t,object o) => {
			if( t==0f ){
                m_uiMan.m_uiTextPlay.ShowMsg( msg, 100f );
			}
		}
		);
		m_seq.OrderI( action );
		m_seq.OrderWait(3);
	}

	void I_PLAYER_DAMAGE(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		m_unitAct.DAMAGE( ud );
	}

	/// <summary>
	/// Ends when the 2D play reports done, or after ten seconds whatever its state.
	/// </summary>
	void W_PLAYER_DAMAGE_WAIT(float t,object param){
		if( t==0 ){
		} else if( t>10f ) {
			m_seq.SetTerminate( true );
		} else {
			var isDone = m_uiMan.IsDone_2DPlay();
			m_seq.SetTerminate( isDone );
		}
	}



	void I_ENEMY_ATTACK(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		m_unitAct.ATTACK( ud );
	}

	void W_ENEMY_ATTACK_EFFECT(float t,object param){
		if( t==0 ){
		} else {
			Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
			// Ends once the unit's attack action has fired its effect, after three seconds, or at
			// once when uact is null.
			if( ((Battle2.UnitAttack)ud.uact)==null || t>3.0f ){
				m_seq.TerminateSelf();
			} else {
				m_seq.SetTerminate( ((Battle2.UnitAttack)ud.uact).m_bFireAttackEffect );
			}
		} 
	}

	void I_ENEMY_DAMAGE(float t,object param){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		m_unitAct.DAMAGE( ud );
	}

	/// <summary>
	/// Like W_PLAYER_DAMAGE_WAIT but with no ten-second cap.
	/// </summary>
	void W_2DPLAY_WAIT(float t,object param){
		if( t==0 ){
		} else {
			var isDone = m_uiMan.IsDone_2DPlay();
			m_seq.SetTerminate( isDone );
		}
	}

	void I_DAMAGE_FLASH( float t, object param ) {
		if( t==0 ) {
			m_uiMan.m_fadeBhUi.DAMAGE_FLASH();
		}
	}

	void I_ENEMY_RUN( float t, object param ) {
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		// Hides the gauge and starts the run motion together on the first call.
		if( t==0 ) {
			m_uiMan.HideGage( ud.index );
			m_unitAct.RUN( ud );
		} 
	}




	void W_ENEMY_OTHER( float t,object param ) {
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		if( t==0 ) {
			m_unitAct.OTHER( ud );
		} else {
			m_seq.SetTerminate( m_unitAct.OTHER_isDone( ud ) );
		}
	}

	/// <summary>
	/// Runs on the first call only and starts DEAD for every active unit that AIFightQuery reports
	/// as going to die and that is not already in the KILLED motion.
	/// </summary>
	void I_DEAD_IF_NEEDED( float t, object param ) {
		if( t!=0 ) return;
		foreach( var ud in Battle2Info.roundData.units ){
			if( ud.m_gobj==null||ud.m_gobj.activeSelf==false ) continue;
			if( Battle2.AIFightQuery.IsGoingToDie( ud )==false ) continue;
			if( ud.motionType==Battle2AI.UNITMOTIONTYPE.KILLED ) continue;
			m_unitAct.DEAD( ud );
		}
	}

	/// <summary>
	/// Uses FADE_IN here and FADE_OUT in W_GRAYIN; both end when the fade UI reports done.
	/// </summary>
	void W_GRAYOUT(float t ,object param) {
		if( t==0 ){
			m_uiMan.m_fadeBhUi.FADE_IN();
		} else {
			m_seq.SetTerminate( m_uiMan.m_fadeBhUi.IS_DONE() );
		}
	}
	void W_GRAYIN(float t ,object param) {
		if( t==0 ){
			m_uiMan.m_fadeBhUi.FADE_OUT();
		} else {
			m_seq.SetTerminate( m_uiMan.m_fadeBhUi.IS_DONE() );
		}
	}

	/// <summary>
	/// Reset when the result screen opens and set by its close callback.
	/// </summary>
	bool m_bShowReslt;
	/// <summary>
	/// Lowers the shutter depth while the result shows and restores it in the close callback, which
	/// also lets the step end.
	/// </summary>
	void W_SHOWRESULT(float t,object param) {
		if( t==0 ){
			m_bShowReslt = false;
			var gold = Battle2.AIFightQuery.RESULT_GetTotalGold();
			var exp = Battle2.AIFightQuery.RESULT_GetTotalExp();
			Battle2Shutter.DepthLow();
			m_uiMan.Result( Battle2.Com.BATTLEEND_RES, gold, exp, ()=>{ Battle2Shutter.DepthReset(); m_bShowReslt = true; } );
		} else {
			m_seq.SetTerminate( m_bShowReslt );
		}
	}

	void I_MESSAGE(float t,object param){
	}

	void I_DISPLAY_CONTINUE(float t,object param){
	}




	/////////////////////////////////////////////////////////

	void CI_OPENING_ZAKO(float t,object param){
		m_camPlay.CLOSEUP_ALL_ENEMIES();
	}

	void CI_OPENING_BOSS(float t,object param){
		m_camPlay.CLOSEUP_BOSS();
	}

	/// <summary>
	/// If a player unit is first in order, it takes the right attack position, is stamped with
	/// battleTime and gets the rear camera; otherwise nothing happens.
	/// </summary>
	void CI_OPENING_ZOOMOUT(float t,object param){
		var ud = Battle2Util.GetPlayerUnitIfFirstInOrder();
		if( ud != null ) {
			ud.positioMode = Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION;
			ud.attack_timestamp = Battle2Info.battleTime;
			m_unitAct.ATTACKPOSITION( ud );
			m_camPlay.REAR_NON_COMMAND( ud );
		}
	}

	/// <summary>
	/// Shows the scene mask, then ends once more than 8/30 s (about 0.267 s) has passed, resetting
	/// the fade-in at that point.
	/// </summary>
	void CW_WINLOSE_SCN_MASK( float t, object param ){
		if( t==0 ){
			Battle2Coordinator.V.m_uiMan.ShowScnPlay();
		} else {
			var isDone = t>8.0f/30.0f;
			if( isDone ){
				FadeObject.FadeInReset();
			}
			m_seq.SetTerminate( isDone );
		}
	}

	/// <summary>
	/// Hides every other player character that has a control, cancels ud's current action before
	/// starting the win pose, then runs the win camera.
	/// </summary>
	void CI_WIN_POSE( float t, object param ){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		Battle2Info.plyrData.charas.ForEach( i => {
			if( i.unit==null||i.unit.bPlayerOrEnemy==false ) return;
			if( i.unit==ud ) return;
			if( i.unit.m_charaData==null ) return;
			if( i.unit.m_charaData.control==null ) return;
			i.unit.m_charaData.control.HIDE();
		});
		m_unitAct.CANCEL( ud );
		m_unitAct.WIN( ud );
		m_camPlay.WIN();
	}
	/// <summary>
	/// Lose counterpart of CI_WIN_POSE, with the same hiding and cancel order.
	/// </summary>
	void CI_LOSE_POSE( float t, object param ){
		Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
		Battle2Info.plyrData.charas.ForEach( i => {
			if( i.unit==null||i.unit.bPlayerOrEnemy==false ) return;
			if( i.unit==ud ) return;
			if( i.unit.m_charaData==null ) return;
			if( i.unit.m_charaData.control==null ) return;
			i.unit.m_charaData.control.HIDE();
		});
		m_unitAct.CANCEL( ud );
		m_unitAct.LOSE( ud );
		m_camPlay.LOSE();
	}


	void CI_SETFOR_PLAYER_FIRE( float t, object param ){
	}

	void CI_CHANGE_FOCUS( float t, object param ){
		m_camPlay.FOCUS();
	}
	void CW_CHANGE_FOCUS( float t, object param ){
		if( t==0 ){
			m_camPlay.FOCUS();
		} else {
			m_seq.SetTerminate( m_camPlay.IsDone() );
		}
	}

	void CI_CHANGE_PLAYER_REAR( float t, object param ){
		if( t==0 ){
			Battle2AI.BattleUnit ud = (Battle2AI.BattleUnit)param;
			m_camPlay.REAR_ACTION_PLAYER();
		}
	}

	/// <summary>
	/// Polls from its first call, so it ends at once if the camera is already done.
	/// </summary>
	void CW_WAIT_FOR_CAMERATOOL( float t, object param ){
		if( m_camPlay.IsDone() ){
			m_seq.TerminateSelf();
		} else {
			m_seq.RepeatSelf();
		}
	}

	void CW_FRONT_ACTION_PLAYER( float t, object param ){
		if( t==0 ){
			m_camPlay.FRONT_ACTION_PLAYER();
		} else {
			m_seq.SetTerminate( m_camPlay.IsDone() );
		}
	}

	void CI_FRONT_ACTION_PLAYER( float t, object param ){
		if( t==0 ){
			m_camPlay.FRONT_ACTION_PLAYER();
		}
	}

	void CW_REAR_ACTION_PLAYER( float t, object param ){
		if( t==0 ){
			m_camPlay.REAR_ACTION_PLAYER();
		} else {
			m_seq.SetTerminate( m_camPlay.IsDone() );
		}
	}

	void CI_REAR_ACTION_PLAYER( float t, object param ){
		if( t==0 ){
			m_camPlay.REAR_ACTION_PLAYER();
		}
	}

	void CI_ATTACK_MONSTER( float t, object param ){
		if( t==0 ){
			m_camPlay.ATTACK_MONSTER();
		}
	}
	/// <summary>
	/// Waiting form of the critical camera; CI_ENEMY_CRITICAL only starts it.
	/// </summary>
	void CW_ENEMY_CRITICAL(float t,object param) {
		if( t==0 ){
			m_camPlay.CRITICAL_MONSTER( (Battle2AI.BattleUnit)param );
		} else {
			m_seq.SetTerminate( m_camPlay.IsDone() );
		}
	}
	void CI_ENEMY_CRITICAL(float t,object param) {
		if( t==0 ){
			m_camPlay.CRITICAL_MONSTER( (Battle2AI.BattleUnit)param );
		}
	}



	///
	void I_MSG(float t,object param){
		// Empty or null messages show nothing; others are shown with a time of 10.0.
		if( t==0 ) {
			var msg = (string)param;
			if( string.IsNullOrEmpty(msg)==false ){
				m_uiMan.m_uiTextPlay.ShowMsg( (string)param, 10.0f );
			}
		}
	}
	/// <summary>
	/// Passes 0 as the time, unlike I_MSG; the callers here follow it with I_MSGDEL to clear it.
	/// </summary>
	void I_MSGEVER(float t,object param){
		if( t==0 ){
			m_uiMan.m_uiTextPlay.ShowMsg( (string)param, 0 );
		}
	}
	/// <summary>
	/// Clears the text by showing null with a time of 1.0.
	/// </summary>
	void I_MSGDEL(float t,object param){
		if( t==0 ){
			m_uiMan.m_uiTextPlay.ShowMsg( null, 1.0f );
		}
	}
	/////

	void W_COM_BATTLEEND(float t, object param) {
		// Starts the battle-end exchange on the first call and ends when BATTLEEND_bOk is set.
		if( t==0 ){
			Battle2.Com.BATTLEEND();
		} else {
			var isDone = Battle2.Com.BATTLEEND_bOk;
			m_seq.SetTerminate( isDone );
		}
	}
}
