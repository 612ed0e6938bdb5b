using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public partial class Battle2AIRoundControl : MonoBehaviour
{
	private Battle2AI.RESUMEPATTERN m_resumePattern;
	private Battle2RoundControlStateMachine m_sm;
	public Battle2AI.EngineLogParser m_curFightScenario;
	public Battle2AI.BattleUnit m_winner;
	public Battle2AI.BattleUnit m_loser;
	public DBG_UNITCOMMAND dbg_unitPlayerCommand;		// simulate player unit command
	public DBG_UNITCOMMAND dbg_unitEnemyCommand;			// simulate enemy unit command
	public int dbg_attackCount;
	public int? dbg_enemy_action_id;
	public string dbg_enemy_action_info;
	
	
	public Battle2.PlayerInput m_playerInput;	// player unit command ( contains confuse, charm, monster
	public bool m_bReady{ get; private set; }	// true when battle initialized
	public int m_disableRequest;
	private bool m_alreadySetOrdersForOpening;
	private bool? m_saveTaskCompleted;
	private bool? m_bContinue;
	private float m_enemy_action_input_hide_10sec;
	public enum OPTION{
		JUMPNOW,						// set and jump to the state
		WAIT,							// set state to the next state.
	}
	private Battle2AI.RoundData m_rd{	// round data of current battle
		get{
			return Battle2Info.roundData == null ? null : Battle2Info.roundData;
		}
	}
	/// <summary>
	/// Reads 0 when there is no round data, and writes are dropped silently in that case. Nothing
	/// is recorded until the round data exists.
	/// </summary>
	public Battle2AI.ROUNDCONTROLSTATE m_state{ get{ return (Battle2AI.ROUNDCONTROLSTATE)(m_rd == null ? 0 : m_rd.roundstate); } set{ if(m_rd != null) m_rd.roundstate = value; }}
	/// <summary>
	/// Throws when there is no round data. Callers reach it only after S_START has set up the
	/// round.
	/// </summary>
	public Battle2AI.BattleUnit m_curUnit{ get{ return m_rd.GetCurUnit(); } }
	public bool m_bFightSkip{ get{ return ( m_curFightScenario != null && m_curFightScenario.ContainsFIGHTSKIP() ); } }
	public Battle2AI.BattleUnit m_latestActionPlayer{
		get{
			return Battle2Util.GetUnitData( m_rd.latestActionPlayerUnitIndex );
		}
		set{
			// Stores the unit index, with -1 for none. The getter resolves that index again
			// through Battle2Util.GetUnitData, so the value survives save and restore.
			m_rd.latestActionPlayerUnitIndex = ( value == null ? -1 : value.index );
		}
	}
	public Battle2AI.BattleUnit m_latestDeadPlayer{
		get{
			return Battle2Util.GetUnitData( m_rd.latestDeadPlayerUnitIndex );
		}
		set{
			// Same -1 convention as the latest action player. S_RESULT_LOSING falls back to the
			// leader when this resolves to null.
			m_rd.latestDeadPlayerUnitIndex = ( value == null ? -1 : value.index );
		}
	}
	
	private bool m_bAttackAutoForConfuse{ 
		get{
			return Battle2Info.inputcmd.bSetAuto;
		}
		set{
			Battle2Info.inputcmd.bSetAuto = value;
		}
	}
	
	//Module
	private Battle2StageManager m_stageMan{ get{ return Battle2Coordinator.V.m_stageMan; } }
	private Battle2CameraManager m_camMan{ get{ return Battle2Coordinator.V.m_camMan; } }
	private Battle2TeamManager m_teamMan{ get{ return Battle2Coordinator.V.m_teamMan; } }
	private Battle2EnemyManager m_enemyMan{ get{ return Battle2Coordinator.V.m_enemyMan; } }
	private Battle2UIManager m_uiMan{ get{ return Battle2Coordinator.V.m_uiMan; } }
	private Battle2LoadInstantStage m_ldInsStg{ get{ return Battle2Coordinator.V.m_ldInsStg; } }
	private Battle2ABLoadMonsters m_abloadMons{ get{ return Battle2Coordinator.V.m_abloadMons; } }
	private Battle2InstantMonsters m_instmonst{ get{ return Battle2Coordinator.V.m_instmonst; } }
	private Battle2AIScenarioPlayer m_snrPlyr{ get{ return Battle2Coordinator.V.m_snrPlyr; } }
	private Battle2SequencePlay m_seqPlay{ get{ return Battle2Coordinator.V.m_seqPlay; } }
	private Battle2UITextPlay m_uiTextPly{ get{ return Battle2Coordinator.V.m_uiTextPly; } }
	
	// --- DEBUG config ---
	public int dbg_playerOdds { get { return Battle2DbgSelScene.m_dbg_playerOdds; } set { Battle2DbgSelScene.m_dbg_playerOdds = value;} }
	public int dbg_enemyOdds { get { return Battle2DbgSelScene.m_dbg_enemyOdds; } set { Battle2DbgSelScene.m_dbg_enemyOdds = value;} }
	
	//=====================================================================
	// INIT zone
	//=====================================================================
	void Start()
	{
		dbg_unitPlayerCommand = DBG_UNITCOMMAND.NONE;
		m_playerInput = new Battle2.PlayerInput(this);
		m_disableRequest = 0;
		m_sm = new Battle2RoundControlStateMachine(this);
		m_bReady = true;
		m_resumePattern = Battle2AI.RESUMEPATTERN.NOTUSE;
		Battle2.UnitDamageNumIcons.Clear();
		m_sm.SetNext(S_NONE, Battle2AI.ROUNDCONTROLSTATE.NONE);
	}

	//=====================================================================
	// UPDATE zone
	//=====================================================================
	void Update()
	{
		// Counts down one frame per Update. Auto mode can only be cancelled by touch once the
		// counter reaches zero.
		if(m_disableRequest > 0)
			m_disableRequest--;
		
		// A touch while auto is on turns auto off and restores normal speed. The tutorial is
		// excluded so tutorial taps do not drop auto mode.
		if( m_disableRequest <= 0 && Battle2Info.validAautoCommand ){
			if( InputUtil.GetTouchPosition() != null && ! MLTutorialManager.IsTutorial() ){
				m_uiMan.AutoCommand( false );
				Battle2Info.validAautoCommand = false;	// フリック伝播によるモードのロックを回避する為、AUTOをOFF(コルーチンの最後でtrueにしている)
				Time.timeScale = 1.0f;	// スピードを戻す
			}
		}
		
		m_sm.Update();
	}
	void OnDestroy(){
		Battle2.AIFightQuery.Destroy();
		
		Time.timeScale = 1.0f;	// スピードを戻す
	}
	public void LAUNCH(){
		_setNext(S_START, OPTION.JUMPNOW);
	}
	public void RESUME(){
		StartCoroutine( _resume() );
	}
	IEnumerator _resume(){
		// Waits at most one frame for the round data. If it is still missing after that, the
		// checks below dereference null.
		if( m_rd == null || m_rd.bReady == false ){
			yield return null;
		}
		if( m_rd.resumeState == Battle2AI.ROUNDCONTROLSTATE.START ){
			m_resumePattern = Battle2AI.RESUMEPATTERN.START;
		}else if( m_rd.resumeState == Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_SAVE ){	// 復帰可能ステートがPLAYER_ACTION_SAVEしか無い為、もっと複雑な場合はステートの処理を分散する必要がある。
			m_resumePattern = Battle2AI.RESUMEPATTERN.AFTER_INPUT;
		}else{
			throw new Exception();
		}
		_setNext(S_START, OPTION.JUMPNOW);
	}
	
	//=====================================================================
	// OPERATION zone
	//	called by another components
	//=====================================================================
	
	public void JumpNext(){
		m_sm.JumpNext();
	}
	
	
	//=====================================================================
	//=====================================================================
	//=====================================================================
	private void _setNext(Action<bool> state,OPTION opt){
		// The state enum is derived from the delegate, so every state method passed here needs a
		// mapping in ToRoundControlState.
		m_sm.SetNext(state, ToRoundControlState(state));
		// JUMPNOW enters the next state at once. WAIT only queues it, and the current state must
		// call JumpNext itself later, usually once a sequence or save has finished.
		if(opt == OPTION.JUMPNOW)
			m_sm.JumpNext();
	}
	// S_XXX is the method of state XXX.
	private Battle2AI.ROUNDCONTROLSTATE ToRoundControlState(Action<bool> state){
		return (Battle2AI.ROUNDCONTROLSTATE)Enum.Parse(typeof(Battle2AI.ROUNDCONTROLSTATE), state.Method.Name.Substring(2));
	}
	private void _updateUI(){
		Battle2Info.roundData.units.ForEach( i=>i.UpdatePlayerUI() );
	}
	[Obsolete("_controlSkipOnOff is obsolete. Use _controlSkipOn, _controlSkipOff.")] private void _controlSkipOnOff(){
		if(!Battle2Info.validSkipCommand)
		{
			// SKIPが可能ならば
			if(m_rd.roundstate == Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT)
			{
				m_uiMan.VisibleSkip(true);
				// The callback checks the state again when it fires. The skip button can be
				// pressed after the turn has moved on, for example during an ambush, and in that
				// case the shutter just closes without jumping.
				m_uiMan.m_skipCallback = ()=>{
					Battle2Info.validSkipCommand = true;
					Battle2DbgGUI.V.m_guiFunc = null;
					m_uiMan.VisibleSkip(false);
					if(m_rd.roundstate == Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT){
						m_uiMan.m_skipCallback = null;
						m_uiMan.TargetOff();
						m_uiMan.SetActive(0);
						m_uiMan.HideAllGage();
						Battle2SkipShutter.V.PLAY_CLOSE(()=>{
							JumpNext();
						});
					}else{
						// 不意打ちとかを考慮し、何もしない
						Battle2SkipShutter.V.PLAY_CLOSE(null);
					}
				};
			}
		}else{
			m_uiMan.VisibleSkip(false);
		}
	}
	public void _controlSkipOn(){
		if(!Battle2Info.validSkipCommand)
		{
			m_uiMan.VisibleSkip(true);
			m_uiMan.m_skipCallback = ()=>{
				Battle2Info.validSkipCommand = true;
				Battle2DbgGUI.V.m_guiFunc = null;
				m_uiMan.VisibleSkip(false);
				// Jumps only while waiting for input, because the queued next state is then
				// S_PLAYER_ACTION_SAVE. The save records the skip flag, and
				// S_PLAYER_ACTION_PROCESS then routes to S_SKIP.
				if(m_rd.roundstate == Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT){
					m_uiMan.m_skipCallback = null;
					m_uiMan.TargetOff();
					m_uiMan.SetActive(0);
					m_uiMan.HideAllGage();
					Battle2SkipShutter.V.PLAY_CLOSE(()=>{
						JumpNext();
					});
				}else{
					// 不意打ちとかを考慮し、何もしない
					Battle2SkipShutter.V.PLAY_CLOSE(null);
				}
			};
		}
	}
	public void _controlSkipOff(){
			m_uiMan.VisibleSkip(false);
			m_uiMan.m_skipCallback = null;
	}
	
	//=====================================================================
	// FSM
	//=====================================================================
	private void S_NONE(bool bFirst)
	{
	}

	private void S_START(bool bFirst)
	{
		if(bFirst) {
			m_uiMan.VisibleSkip(false);
			
			if(MLTutorialManager.IsTutorial() && Battle2Info.m_encount_id == "ECT_0190"){
				Battle2.AIFightQuery.Set_Tutorial_1();
			}else if(MLTutorialManager.IsTutorial() && Battle2Info.m_encount_id == "ECT_0191"){
				Battle2.AIFightQuery.Set_Tutorial_2();
			}else{
				Battle2.AIFightQuery.Reset_Tutorial();
			}

			m_saveTaskCompleted = null;

			// A normal start resets the round data and saves it right away. A resume keeps the
			// restored round data and starts no save.
			if( Battle2Info.m_startMode == Battle2.STARTMODE.NORMAL ){
				m_rd.Init();
				Battle2.AIFightQuery.Init(false);
				_updateUI();
				Battle2Info.plyrData.charas.ForEach( i=>i.BATTLE_BEGIN() );
				Battle2Info.enemyData.monsters.ForEach( i=>i.BATTLE_BEGIN() );
				Battle2.AIFightQuery.UpdateParameters();
				
				
				m_saveTaskCompleted = false;
				Battle2Restore.SaveAsync(()=>{
					m_saveTaskCompleted = true;
				});

			}else{	// Battle2.STARTMODE.RESUME
				Battle2.AIFightQuery.Init(true);
				_updateUI();
				Battle2Info.plyrData.charas.ForEach( i=>i.BATTLE_BEGIN() );
				Battle2Info.enemyData.monsters.ForEach( i=>i.BATTLE_BEGIN() );

				// A normal start picks the music later in S_BATTLETYPE_CHECK. A resume skips that
				// state, so the music is picked here.
				switch(Battle2Info.enemyData.battleMusic)
				{
				case Battle2.BATTLETYPE.WANTED_BOSS:
					AudioManager.PlayMusic( "bgm_015", string.Empty );
					break;
				case Battle2.BATTLETYPE.MID_BOSS:
					AudioManager.PlayMusic( "bgm_014", string.Empty );
					break;
				default:
					AudioManager.PlayMusic( "bgm_013", string.Empty );
					break;
				}
			}
			m_seqPlay.PLAY_INIT();

			// After-input resumes replay the saved command, skipping the battle intro and the
			// ambush check.
			if( m_resumePattern == Battle2AI.RESUMEPATTERN.AFTER_INPUT ){
				_setNext(S_RESTORE_AFTER_INPUT, OPTION.WAIT);
			}else{
				_setNext(S_BATTLETYPE_CHECK, OPTION.WAIT);
			}
		}else{
			// A null flag means the resume path started no save, so the machine advances at once.
			// False means the save started on a normal start is still running, and the machine
			// waits until its callback sets true.
			if( m_saveTaskCompleted == null || m_saveTaskCompleted == true ){
				JumpNext();
			}
		}
	}
	//=====================================================================
	
	private void S_RESTORE_AFTER_INPUT(bool bFirst){
		if(bFirst){
			// The next state is queued before the restore sequence starts. The non-first branch
			// then only has to wait for m_isDone.
			_setNext(S_PLAYER_ACTION_PROCESS, OPTION.WAIT);
			Battle2.AIFightQuery.UpdateParameters();
			_updateUI();
			m_seqPlay.PLAY_PLAYER_WEAPON_CHANGE( m_curUnit );
			m_seqPlay.PLAY_PLAYER_SET_ATTACKPOISITION( m_curUnit );
			m_seqPlay.PLAY_RESTORE_AFTER_INPUT();
		}else{
			if( m_seqPlay.m_isDone ){
				_controlSkipOff();
				JumpNext();
			}
		}
	}
	
	//=====================================================================
	
	private void S_BATTLETYPE_CHECK(bool bFirst){
		if(bFirst){
			switch(Battle2Info.enemyData.battleMusic)
			{
			case Battle2.BATTLETYPE.WANTED_BOSS:
				AudioManager.PlayMusic( "bgm_015", string.Empty );
				break;
			case Battle2.BATTLETYPE.MID_BOSS:
				AudioManager.PlayMusic( "bgm_014", string.Empty );
				break;
			default:
				AudioManager.PlayMusic( "bgm_013", string.Empty );
				break;
			}
			
			if(Battle2Info.enemyData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
			{
				_setNext(S_WANTED_PLAY, OPTION.JUMPNOW);
			}else{
				_setNext(S_BATTLE_BEGIN, OPTION.JUMPNOW);
			}
		}
	}

	private void S_WANTED_PLAY(bool bFirst){
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("賞金首演出"));
			_setNext(S_BATTLE_BEGIN, OPTION.WAIT);
		}else{
			JumpNext();
		}
	}

	private void S_BATTLE_BEGIN(bool bFirst){
		if(bFirst) {
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("戦闘開始"));
			_setupSuprizeAttack();
			
			// The ambush flag and its side are computed by _setupSuprizeAttack just above. This
			// branch must come after that call.
			if(m_rd.request_supriseAttack){
				_setNext(S_SURPRISE_ROUND_BEGIN, OPTION.WAIT);
			}else{
				_setNext(S_ROUND_BEGIN, OPTION.WAIT);
			}

			if(m_rd.battleType == Battle2.BATTLETYPE.WANTED_BOSS){
				m_seqPlay.PLAY_START_WANTED();
			}else{
				m_seqPlay.PLAY_START_ZAKO();
			}
		}else{
			if(m_seqPlay.m_isDone){
				TQ_MainControl.Battle_DoneSceneChanged = true;
				_controlSkipOff();
				JumpNext();
			}
		}
	}

	private void S_BATTLE_END(bool bFirst){
		if(bFirst) {
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("戦闘終了"));
			AudioManager.StopMusic(string.Empty);

			m_uiMan.VisibleSkip(false);
			m_uiMan.HideAllGage();
			Battle2.AIFightQuery.UpdateParameters();
			_updateUI();

		}else{
			// この間に行動答えが帰ってきて、S_XXX_ACTION系へ移行している可能性がある
			Battle2AI.WINLOSE wl = Battle2.AIFightQuery.CheckWinLose();
			if(wl == Battle2AI.WINLOSE.LOSE)	// LOSE!!
			{
				AudioManager.PlayJNGMusic( "jng_004" );
				_setNext(S_CONTINUE,OPTION.JUMPNOW);
			}else if(wl == Battle2AI.WINLOSE.WIN){	// WIN！
				if(TQ_MainControl.Battle_Free_Cmd)
				{
					TQ_MainControl.Battle_Free_Win = true;
				}
				
				// A win where every enemy escaped is shown as an undefined result rather than a
				// victory.
				if( Battle2.AIFightQuery.CheckIfAllEnemiesEscaped() ){
					_setNext(S_RESULT_UNDEFINED, OPTION.JUMPNOW);
				}else{
					if(Battle2Info.enemyData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
					{
						AudioManager.PlayJNGMusic( "jng_003" );
					}else{
						AudioManager.PlayJNGMusic( "jng_002" );
					}
					Battle2Info.roundData.winlosing = Battle2AI.WINLOSE.WIN;
					_setNext(S_RESULT_WIN, OPTION.JUMPNOW);
				}
			}else{
				// 試合はまだ続いている、（はず？）
				// もどかしいが、行動先へ移動する（はず？）
				Battle2Info.roundData.winlosing = wl;
				_setNext(S_RESULT_UNDEFINED, OPTION.JUMPNOW);
			}
		}
	}

	private void S_RESULT_LOSING(bool bFirst){
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("結果：負け"));
			
			Time.timeScale = 1.0f;	// スピードを戻す
			
			// The last player who died is shown as the loser. If none is recorded, the leader is
			// shown instead.
			m_loser = (m_latestDeadPlayer==null ? m_rd.GetLeader() : m_latestDeadPlayer);				// case = last dead unit
			
			// PLAY LOSING EFFECT
			m_seqPlay.PLAY_PLAYER_LOSE();
			
			_setNext(S_END,OPTION.WAIT);
		}else{
			if( m_seqPlay.m_isDone ){
				JumpNext();
			}
		}
	}
	//=======================
	private void S_RESULT_WIN(bool bFirst){
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("結果：勝ち"));
			
			Time.timeScale = 1.0f;	// スピードを戻す
			
			// The last acting player is credited with the win only if that unit is a player unit
			// and still alive. Otherwise the alive winner from the round data is used.
			if(	m_latestActionPlayer != null &&
				m_latestActionPlayer.bPlayerOrEnemy &&
				m_latestActionPlayer.m_alive == Battle2.ALIVEDEAD.ALIVE
			){
				m_winner = m_latestActionPlayer;
			}else{
				m_winner = m_rd.GetAliveWinner();
			}
			
			// PLAY WINNIG EFFECT
			m_seqPlay.PLAY_PLAYER_WIN();
			
			_setNext(S_DISPLAY_RESULT,OPTION.WAIT);
		}else{
			if( m_seqPlay.m_isDone ){
				JumpNext();
			}
		}
	}
	//=======================
	private void S_RESULT_UNDEFINED(bool bFirst){
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("結果：未定義"));
			
			Time.timeScale = 1.0f;	// スピードを戻す
			
			// PLAY UNDEFINED EFFECT
			m_seqPlay.PLAY_UNDEFINED_SKIPRESULT();
			
			_setNext(S_END,OPTION.WAIT);
		}else{
			if( m_seqPlay.m_isDone ){
				JumpNext();
			}
		}
	}
	
	//=======================
	private void S_CONTINUE(bool bFirst){
		if(bFirst){
			Battle2.AIFightQuery.Renew();
			Battle2.AIFightQuery.UpdateParameters();
			_updateUI();
			float rate;
			int discount;
			Battle2.AIFightQuery.GetContinueParameters(out rate,out discount);
			// The reply is stored, and the next state is chosen on a later frame by the non-first
			// branch. The flag is reset to null so a later continue offer starts fresh.
			m_uiMan.Continue(Battle2Info.comData.token,(int)rate,discount, b=>{
				m_bContinue = b;
				if(b)
				{
					Battle2Info.validSkipCommand = false;
					_controlSkipOff();
				}
			});
		}else{
			if(m_bContinue != null){
				if(m_bContinue.Value)
				{
					_setNext(S_CONTINUE_YES,OPTION.JUMPNOW);
				}else{
					_setNext(S_RESULT_LOSING,OPTION.JUMPNOW);
				}
				m_bContinue = null;
			}
		}
	}
	
	//=======================
	private void S_CONTINUE_YES(bool bFirst){
		if(bFirst){
			Battle2.AIFightQuery.SetContinue();
			Battle2.AIFightQuery.UpdateParameters();
			
			// ローカルデータ更新
			MLLocalCharaData.UpdateFromBattle(false);
			
			// [この関数が呼ばれるのは、コンティニューを続けた時のみ]
			// トラ残存
			Battle2Info.plyrData.charas.ForEach( i=>{
				// Only living characters whose tank is also alive are put back into their tanks
				// after a continue.
				if(i.charaAlive == Battle2.ALIVEDEAD.ALIVE && i.tankData != null && i.tankData.tankAlive == Battle2.ALIVEDEAD.ALIVE){
					i.tankData.bGetInTank = true;
					Battle2.AIFightQuery.Ride(i.unit, true);
				}
			});
			_updateUI();
			
			m_saveTaskCompleted = false;
			Battle2Restore.SaveAsync(()=>{
				m_saveTaskCompleted = true;
			});
			
			switch(Battle2Info.enemyData.battleMusic)
			{
			case Battle2.BATTLETYPE.WANTED_BOSS:
				AudioManager.PlayMusic( "bgm_015", string.Empty );
				break;
			case Battle2.BATTLETYPE.MID_BOSS:
				AudioManager.PlayMusic( "bgm_014", string.Empty );
				break;
			default:
				AudioManager.PlayMusic( "bgm_013", string.Empty );
				break;
			}
			
			_setNext(S_ACTIONVALUE_CONFIRM, OPTION.WAIT);	// 行動値確認から始める。
		}else{
			// Unlike S_START, a null flag here does not advance. The save started on entry must
			// report completion before play resumes from the action value check.
			if( m_saveTaskCompleted != null && m_saveTaskCompleted == true ){
				JumpNext();
			}
		}
	}
	
	//=======================
	private void S_ROUND_BEGIN(bool bFirst){
		if(bFirst){
			// A round of -1 means the battle has not counted a round yet. An ambush sets the round
			// to 0, so the first normal round after it becomes 1.
			if(m_rd.round == -1)
				m_rd.round = 1;
			else
				m_rd.round++;
			
			DumpOrders();
			
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("ラウンド開始　" + m_rd.round));
			
			_setNext(S_ACTIONVALUE_CONFIRM, OPTION.JUMPNOW);
		}
	}
	
	//=======================
	private void S_ROUND_END(bool bFirst){
		
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("ラウンド終了"));
			
			Battle2.AIFightQuery.UpdateParameters();
			_updateUI();
			if(Battle2.AIFightQuery.CheckWinLose() != Battle2AI.WINLOSE.UNDECIDED){
				_setNext(S_BATTLE_END, OPTION.WAIT);
			}else{
				_setNext(S_ROUND_BEGIN, OPTION.WAIT);
			}
			
		}else{
			if( m_seqPlay.m_isDone ){
				JumpNext();
			}
		}
	}
	
	//=======================
	private void S_SURPRISE_ROUND_BEGIN(bool bFirst){
		if(bFirst) {
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("不意打ち"));
			
			m_rd.round = 0;
			DumpOrders();
			
			if(m_rd.suprise_PlayerOrEnemy){
				m_uiTextPly.ShowMsg(Battle2.MsgProvider.BATTLE_MESSAGE_PLAYER_FIRST_ATTACK,30.0f);
			}else{
				m_uiTextPly.ShowMsg(Battle2.MsgProvider.BATTLE_MESSAGE_ENEMY_FIRST_ATTACK,30.0f);
			}
			
			_setNext(S_ACTIONVALUE_CONFIRM, OPTION.WAIT);
			m_seqPlay.PLAY_START_SURPRISEATTACK( m_rd.suprise_PlayerOrEnemy );
		}else{
			if( m_seqPlay.m_isDone ){
				JumpNext();
			}
		}
	}

	//=======================
	private void S_ACTIONVALUE_CONFIRM(bool bFirst){
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("行動値確認"));
			
			// Clears the scenario left from the previous turn so that m_bFightSkip does not carry
			// over into the next unit.
			m_curFightScenario = null;
			m_rd.units.ForEach(i=>i.ClearWork());
			
		}else{
			if( m_seqPlay.m_isDone ){
				Battle2.AIFightQuery.UpdateParameters();
				_updateUI();
				// The round ends before any unit is picked. m_curUnit is only read when the round
				// is not over.
				if(Battle2.AIFightQuery.IsRoundEnd()){
					_setNext(S_ROUND_END, OPTION.JUMPNOW);
				}else if(m_curUnit.bPlayerOrEnemy){
					_setNext(S_PLAYER_ACTION,OPTION.JUMPNOW);
				}else{
					_setNext(S_ENEMY_ACTION,OPTION.JUMPNOW);
				}
			}
		}
	}
	//=======================
	private void S_PLAYER_ACTION(bool bFirst){
		// 注意！：
		// このステート名はプレイヤーのアクションだが
		// 同時に挑発や混乱、モンスター操作も担っており
		// 敵のターンも存在する。
		
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("味方の行動へ " + m_curUnit.m_charaData.memberType));
			
			Battle2Info.inputcmd.Clear();
			Battle2.AnimalInput.Clear();
			Battle2Info.enemyData.monsters.ForEach( i=>{ if(i!=null)i.battle_action_select=0; } );
			m_bAttackAutoForConfuse = false;
			
			m_seqPlay.PLAY_PLAYER_WEAPON_CHANGE( m_curUnit );
			m_seqPlay.PLAY_PLAYER_SET_ATTACKPOISITION( m_curUnit );
			
			// UIを表示
			m_uiMan.ShowAllGage();
			
			m_curFightScenario = null;
			// Fight_check fails when the unit cannot act this turn, and the turn then goes
			// straight to the end state. When it succeeds, a scenario, such as confusion or charm,
			// may play before input.
			if( ! Battle2.AIFightQuery.Fight_check( out m_curFightScenario, 0 ) ){
				_setNext(S_PLAYER_ACTION_END,OPTION.WAIT);
			}else{
				_setNext(S_PLAYER_ACTION_FOCUS,OPTION.WAIT);	//S_NEXTPLAYER
			}
			
			m_uiMan.Start_2DPlay();
			
			if(m_curFightScenario == null){ return; }
			
			m_snrPlyr.START_ACTION( m_curFightScenario );
			
		}else{
			if( m_seqPlay.m_isDone_w_Camera ){	// カメラワーク完了も見る
				Battle2.AIFightQuery.Renew();	// ------- DONE　時点でVIEWが生きていたらバグるぞ！
				m_playerInput.UpdateForResult();
				
				JumpNext();
			}
		}
	}
	private void S_PLAYER_ACTION_FOCUS(bool bFirst){
		// フォーカスだけ入力前に行っておけば、チョットは時間稼ぎになるぐらいの考え。
		// (一瞬操作無効の時間をおいた方が良ければ追加検討)
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("入力前フォーカス " + m_curUnit.m_charaData.memberType));
			
			_setNext(S_PLAYER_ACTION_INPUT,OPTION.WAIT);
			m_seqPlay.PLAY_PLAYER_WEAPON_CHANGE( m_curUnit );
			m_seqPlay.PLAY_PLAYER_SET_ATTACKPOISITION( m_curUnit );
		}else{
			if( m_seqPlay.m_isDone && Battle2Util._checkAllIdle() ){
				JumpNext();
			}
		}
	}
	private void S_PLAYER_ACTION_INPUT(bool bFirst){
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("入力待ち"));
			
			_setNext(S_PLAYER_ACTION_SAVE,OPTION.WAIT);
			m_seqPlay.PLAY_INPUTCOMMAND();
			
			// Auto mode or a skip-type scenario supplies the command and advances at once, without
			// waiting for player input.
			if( Battle2Info.validAautoCommand || m_bFightSkip ){
				dbg_unitPlayerCommand = DBG_UNITCOMMAND.FIRE;
				Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.AUTO;
				JumpNext();
				return;
			}else{
				// Animal-class units take no player input. They act on AUTO unless the debug
				// animal input panel is switched on.
				if( m_curUnit != null && m_curUnit.m_charaData != null && m_curUnit.m_charaData.character_class == MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL ){
					if(Battle2DbgSelScene.m_bDbgMonsterAnimalInput){
						dbg_unitPlayerCommand = DBG_UNITCOMMAND.FIRE;
						Battle2.AnimalInput.commandInput();	// チュートリアルでこれが来た場合には注意されたし。
					}else{
						dbg_unitPlayerCommand = DBG_UNITCOMMAND.FIRE;
						Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.AUTO;
						JumpNext();
					}
				}else{
					m_playerInput.ProvisioningCommandInput();
					m_uiTextPly.ShowMsg(Battle2.MsgProvider.BATTLE_MESSAGE_SELECT_ACTION, 100f);
				}
			}
			
			m_seqPlay.PLAY_HIDE_PLAYERS_WO_CUR( m_curUnit );
		}
	}
	private void S_PLAYER_ACTION_SAVE(bool bFirst){
		if(bFirst){
			m_saveTaskCompleted = false;
			Battle2Info.inputcmd.SetUITargets();
			Battle2Restore.SaveAsync(()=>{
				m_saveTaskCompleted = true;
			});
			
			_setNext(S_PLAYER_ACTION_PROCESS,OPTION.WAIT);
		}else{
			// Waits for the save of the chosen command. S_PLAYER_ACTION_SAVE is a resumable state,
			// so the stored command must be on disk before the fight is computed.
			if( m_saveTaskCompleted != null && m_saveTaskCompleted == true ){
				JumpNext();
			}
		}
	}
	private void S_PLAYER_ACTION_PROCESS(bool bFirst){
		if(bFirst){
			m_uiTextPly.ShowMsg(null, 1.0f);
			m_uiMan.SetActive(0);
			m_uiMan.m_commandCallback = cmd=>{};
			m_uiMan.Start_2DPlay();
			
			if( Battle2Info.validSkipCommand ){
				// SKIP系ならば
				_setNext(S_SKIP, OPTION.JUMPNOW);
			}else{
				m_curFightScenario = Battle2.AIFightQuery.Fight();
				
				m_snrPlyr.START_ACTION( m_curFightScenario );
				
				Battle2.AIFightQuery.UpdateNumOfSkillToolShellToLocalFromEngine();
				
				// 勝負が決定したなら、状態を保存しておく
				m_latestActionPlayer = m_curUnit;
				
				_setNext(S_PLAYER_ACTION_END, OPTION.WAIT);
			}
		}else{
			if(m_snrPlyr.IS_DONE()){
				m_playerInput.UpdateForResult();
				JumpNext();
			}
		}
	}
	private void S_PLAYER_ACTION_END(bool bFirst){
		if(bFirst){
			// This debug hook is empty and has no effect.
			if(Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS && Battle2.AIFightQuery.IsBattleEnd()){
				MLDebug.Action(()=>{
				});
			}
			
			// Battle_3_13 is set only on the second and later player action ends. The first one
			// sets only Battle_3_9.
			if(TQ_MainControl.Battle_3_9_Done){ TQ_MainControl.Battle_3_13_Done = true; }	// コンテのタイミング確認(スキップ)
			TQ_MainControl.Battle_3_9_Done = true;	// PLAYERK_ACTION が終わったら実行ＯＫ
			
		}else{
			if( m_seqPlay.m_isDone_w_Camera ){	// カメラワーク完了も見る
				Battle2.AIFightQuery.Renew();
				m_seqPlay.PLAY_DEAD_IF_NEEDED();
					m_seqPlay.PLAY_DELETEMSG();
				
				if(m_curUnit != null){
					m_rd.prev = m_curUnit.index;
				}
				
					// A run-away goes straight to the battle end and skips the round end.
					if(m_rd.playerRunAway){	// #動物逃げる
							_setNext(S_BATTLE_END,OPTION.JUMPNOW);
					}else{
						Battle2AI.WINLOSE winlose = Battle2.AIFightQuery.CheckWinLose();
						if(winlose == Battle2AI.WINLOSE.WIN){
							_setNext(S_ROUND_END,OPTION.JUMPNOW);
						}else if(winlose == Battle2AI.WINLOSE.LOSE){
							_setNext(S_ROUND_END,OPTION.JUMPNOW);
						}else{
							_setNext(S_ACTIONVALUE_CONFIRM,OPTION.JUMPNOW);
						}
					}
			}
		}
	}
	
	//=======================
	private void S_ENEMY_ACTION(bool bFirst){
		if(bFirst) {
			// The gauge animation is shown only when the enemy's order number is 0.
			if(m_curUnit != null && m_curUnit.m_monsterData != null && m_curUnit.m_monsterData.unit.GetOrderNum() == 0){
				m_uiMan.ShowGuageAnimation( m_curUnit.m_monsterData.unit.index );
			}
			dbg_enemy_action_id = null;
			TQ_MainControl.Battle_3_11_Done = true;	// 敵の前進開始で完了
			
			m_seqPlay.PLAY_ENEMY_FORWARD( m_curUnit );
			m_curFightScenario = null;
			if( ! Battle2.AIFightQuery.Fight_check( out m_curFightScenario, 0 ) ){
				_setNext(S_ENEMY_ACTION_END,OPTION.WAIT);
			}else{
				if(Battle2DbgSelScene.m_bDbgMonsterAnimalInput){
					dbg_enemy_action_id = 1;
					dbg_enemy_action_info = Battle2DB.Get_BattleActionInfoByEnemyID( m_curUnit.m_monsterData.enemy_id, (int)dbg_enemy_action_id );
					_setNext(S_ENEMY_ACTION_INPUT, OPTION.WAIT);
				}else{
					_setNext(S_ENEMY_ACTION_PROCESS, OPTION.WAIT);
				}
			
				m_uiMan.Start_2DPlay();
			
				if(m_curFightScenario == null){ return; }
			
				m_snrPlyr.START_ACTION( m_curFightScenario );
			}
			
		}else{
			if( m_seqPlay.m_isDone_w_Camera ){	// カメラワーク完了も見る
				Battle2.AIFightQuery.Renew();	// ------- DONE　時点でVIEWが生きていたらバグるぞ！
				m_playerInput.UpdateForResult();
				
				JumpNext();
			}
		}
	}
	private void S_ENEMY_ACTION_INPUT(bool bFirst){
		if(bFirst){
			
			_setNext(S_ENEMY_ACTION_PROCESS,OPTION.WAIT);
			
			//////////////////////////////////////////////
			Rect r = RectUtil.GetCenterRectOnScreen(400,450);
			GUILayoutOption gh = GUILayout.Height(100);
			
			Battle2DbgGUI.V.m_guiFunc=()=>{
				if( m_curUnit == null || m_curUnit.bPlayerOrEnemy || m_curUnit.m_monsterData == null ) { return; }
				
				// 背面を確認するため仮画面を１０秒消去
				if( m_enemy_action_input_hide_10sec > 0.0f && m_enemy_action_input_hide_10sec + 10.0f > Time.time ) { return; }
				m_enemy_action_input_hide_10sec = 0.0f;
				
				GUILayout.BeginArea(r);
				Battle2DbgSelScene.TSTSERITEM dbgsnr = Battle2DbgSelScene.m_dbgSenario;
				int maxActionCount = Battle2DB.Get_NumOfActions_InBattleData_byEnemyID( m_curUnit.m_monsterData.enemy_id );
				// Forces the selected id back into 1..maxActionCount whenever it is null or out of
				// range.
				if( dbg_enemy_action_id == null || dbg_enemy_action_id < 1 || dbg_enemy_action_id> maxActionCount ){ dbg_enemy_action_id = 1; }
				if( GUILayout.Button( "ACTION:" + dbg_enemy_action_id.ToString() + "\n" + dbg_enemy_action_info, gh ) ){
					// Cycles the debug action id through 1..maxActionCount and wraps back to 1
					// after the last. With maxActionCount 3 the sequence is 1, 2, 3, 1: from 3,
					// ((3-1+3)+1)%3+1 = 6%3+1 = 1. The earlier clamp keeps the id in range, so a
					// zero count is never reached here unless the clamp is removed.
					dbg_enemy_action_id = ( ( dbg_enemy_action_id - 1 + maxActionCount ) + 1 ) % maxActionCount + 1;
					dbg_enemy_action_info = Battle2DB.Get_BattleActionInfoByEnemyID( m_curUnit.m_monsterData.enemy_id, (int)dbg_enemy_action_id );
				}
				GUILayout.BeginHorizontal();
				if( GUILayout.Button( "FIGHT", gh ) ){
					JumpNext();
					// Clearing the panel callback after JumpNext stops the buttons from firing
					// again on later frames.
					Battle2DbgGUI.V.m_guiFunc=null;
				}
				if( GUILayout.Button( "SKIP\n(Auto Select)", gh ) ){
					dbg_enemy_action_id = null;
					JumpNext();
					Battle2DbgGUI.V.m_guiFunc=null;
				}
				GUILayout.EndHorizontal();
				if( GUILayout.Button( "HIDE 10sec\n背面を確認するため１０秒消える", gh ) ){
					m_enemy_action_input_hide_10sec = Time.time;
				}
				GUILayout.EndArea();
			};
			
			//////////////////////////////////////////////
		}
	}
	private void S_ENEMY_ACTION_PROCESS(bool bFirst){
		if(bFirst) {
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("敵の行動開始 " + m_curUnit.m_monsterData.model));
			
			m_uiMan.Start_2DPlay();
			
			m_curFightScenario = Battle2.AIFightQuery.Fight();
			
			m_snrPlyr.START_ACTION( m_curFightScenario );
			
			
			
			_setNext(S_ENEMY_ACTION_END,OPTION.WAIT);
		}else{
			if(m_snrPlyr.IS_DONE()){
				JumpNext();
			}
		}
	}
	private void S_ENEMY_ACTION_END(bool bFirst){
		if(bFirst){
			if( m_curUnit != null && m_curUnit.m_monsterData != null )
			{
				m_uiMan.HideGuageAnimation( m_curUnit.m_monsterData.unit.index );
			}
		}else{
			if( m_seqPlay.m_isDone_w_Camera ){	// カメラワーク完了も見る
				m_seqPlay.PLAY_DEAD_IF_NEEDED();
				m_seqPlay.PLAY_DELETEMSG();
				Battle2.AIFightQuery.Renew();
				
				Battle2Info.roundData.units.ForEach( i=>i.UpdatePlayerUI() );
				
				TQ_MainControl.Battle_3_12_Done = true;	// 敵の攻撃完了
				Battle2AI.WINLOSE winlose = Battle2.AIFightQuery.CheckWinLose();
				if(winlose != Battle2AI.WINLOSE.UNDECIDED){
					_setNext(S_ROUND_END,OPTION.JUMPNOW);
				}else{
					_setNext(S_ACTIONVALUE_CONFIRM,OPTION.JUMPNOW);
				}
			}
		}
	}
	
	//=======================
	private void S_END(bool bFirst){
		if(bFirst) {
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("終了 "));
			
			Rect r = RectUtil.GetCenterRectOnScreen(200,200);
			
			// この後シーンオブジェクトを置き換わるので、処理はしない
			if( Battle2.AIFightQuery.CheckAllPlayerDied() ){
				SendMessageUpwards("BACKTOLABO");
			}else{
				SendMessageUpwards("BACKTOPREVIOUSSCENE");
			}
			
			_setNext(S_NONE,OPTION.JUMPNOW);
		}
	}
	
	//=======================
	private void S_DISPLAY_RESULT(bool bFirst){	// 神戦のみ
		if(bFirst){
			MLDebug.Action(()=>Battle2DbgGUI.V.Log("結果表示"));
			
			m_seqPlay.PLAY_DISPLAYRESULT();
			
			_setNext(S_END, OPTION.WAIT);
		}else{
			if( m_seqPlay.m_isDone ){
				JumpNext();
			}
		}
	}
	//=======================
	private void S_SKIP(bool bFirst){
		if(bFirst){
			m_skipelapsed = 0f;
			m_skiploading = false;
			Battle2.AIFightQuery.Fight_Skip(this);
		}else{
			// ロード表示
			m_skipelapsed += Time.deltaTime;
			// The loading overlay is shown only if the skip takes longer than half a second. It is
			// hidden again once the skip work starts.
			if( Battle2.AIFightQuery.IsDone_Fight_Skip() ){
				// 整合性を取る、整理する
				// 消すべきは消す
				// 生成すべきは生成する
				if(!bSkiped){
					bSkiped = true;
					StartCoroutine( _skip_work() );
					if(m_skiploading){
						m_skiploading = false;
						MLLoading.Hide(false);
					}
				}
			}else{
				if(!m_skiploading)
				if(0.5f < m_skipelapsed){
					m_skiploading = true;
					MLLoading.Show(false);
				}
			}
		}
	}
	
	private bool m_skiploading = false;
	private bool bSkiped = false;
	private float m_skipelapsed = 0;
	
	// スキップ動作
	IEnumerator _skip_work(){
		
		m_uiMan.HideAllGage();
		Battle2.AIFightQuery.Renew();
		foreach( var cd in Battle2Info.plyrData.charas ){
			if(cd.charaAlive == Battle2.ALIVEDEAD.ALIVE){
				Battle2Coordinator.V.m_unitAct.IDLE( cd.unit );
			}
			if(cd.charaAlive != Battle2.ALIVEDEAD.ALIVE){
				Battle2Coordinator.V.m_unitAct.HIDE( cd.unit );
			}
		}
		while(!Battle2Util._checkAllIdle()){ yield return null; }
		
		
		// 敵ユニットのキャラモデルを壊し、作り直し
		List<Battle2.MONSTERDATA> checkList = new List<Battle2.MONSTERDATA>(Battle2Info.enemyData.monsters);
		List<Battle2AI.AIFightEngine.CHARADATA_AI> birthList = new List<Battle2AI.AIFightEngine.CHARADATA_AI>();
		foreach( Battle2AI.AIFightEngine.CHARADATA_AI ai in Battle2AI.AIFightEngine.enemyList){
			// 新規生成して、新しい方を残す
			if( ! ai.dead && ai.active() ){
				// Each living engine enemy is matched to an unused living model with the same
				// enemy_id. Every match is removed from the list, so two enemies of the same type
				// never share one model.
				Battle2.MONSTERDATA md = checkList.Find(i=>i.monsterAlive==Battle2.ALIVEDEAD.ALIVE && i.enemy_id == ai.enemy_id);
				if(md != null){
					md.unit.engine_index = ai.index;
					md.guid = ai.unit_guid = System.Guid.NewGuid();
					md.monsterAlive = Battle2.ALIVEDEAD.ALIVE;
					checkList.Remove(md);
				}else{
					birthList.Add(ai);
				}
			}
		}
		while(!Battle2Util._checkAllIdle()){ yield return null; }
		
		// Models left unmatched are gone from the engine. They are played dead and unlinked one
		// per frame.
		foreach(Battle2.MONSTERDATA md in checkList){
			if( md.unit != null ){
				Battle2Coordinator.V.m_unitAct.DEAD( md.unit );
				md.monsterAlive = Battle2.ALIVEDEAD.DEAD;
				md.unit.engine_index = -1;
				md.guid = System.Guid.Empty;
				yield return null;
			}
		}
		while(!Battle2Util._checkAllIdle()){ yield return null; }
		
		// 復旧用にGUIDとキー値を確保しておく		
		foreach( Battle2AI.AIFightEngine.CHARADATA_AI ai in birthList){
			// 新規生成して、新しい方を残す
			Battle2AI.BattleUnit ud = Battle2Util.BirthMonster( ai.index );
			
			Battle2Coordinator.V.m_unitAct.IDLE( ud );
			
			while(!Battle2Util._checkAllIdle()){ yield return null; }
		}
		
		// パラメータ等の再計算
		Battle2.AIFightQuery.UpdateParameters();
		_updateUI();
		m_uiMan.StartEnemyGage();
		//更新待ち
		while(!Battle2Util._checkAllIdle()){ yield return null; }

		
		// 勝負判定
		if(Battle2.AIFightQuery.CheckWinLose()==Battle2AI.WINLOSE.LOSE){
			FadeObject.FadeInReset();
		}
		_setNext(S_BATTLE_END, OPTION.JUMPNOW);
		bSkiped = false;
	}
	
	//=======================
	//=======================
	//=======================
	
	
	
	//=======================
	//=======================
	//=======================
	public void DumpOrders()
	{
		// When there is no turn order there is nothing to dump.
		if(m_rd.order == null) return;
		
		MLDebug.Action(()=>{
			string a = string.Empty;
			new List<int>(m_rd.order).ForEach( i=>{
				if(!string.IsNullOrEmpty(a)){
					a += ",";
				}
				a += i;
			});
		});
	}

	private void _setupSuprizeAttack()
	{
		// Also writes which side gets the ambush into the round data, through the out argument.
		m_rd.request_supriseAttack = Battle2.AIFightQuery.CheckSupprise(out m_rd.suprise_PlayerOrEnemy);
	}
}
