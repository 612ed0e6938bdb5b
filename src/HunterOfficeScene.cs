/*
 * Runs the hunter office scene as a chain of state-machine steps driven from _update: wait for
 * user data, show the guide character's greeting, open the starting panel chosen by
 * Global.commParam.ShotCutOrder, wait for that panel to finish, then play music and fade in. While
 * the scene lives, the shared static UI camera is raised and its old depth is kept for _destroy to
 * restore. Public helpers show or hide the character, tint the background and send two server
 * requests that block input until the reply arrives and, on success, update Global.param before
 * running the caller's callback.
 */
using UnityEngine;

public class HunterOfficeScene : MLSceneBase {
	[SerializeField]
	private MLHOfficePanelManager m_PanelManager;
	[SerializeField]
	private UIModalManager		m_ModalManager;

	public UITexture m_tex_bg;
	public MLAdvManager m_AdvChara;

	[Header("Modal")]
	public ModalMonsterDrop m_mo_drop;
	public UIModal m_mo_quest_detail;
	public ModalQuestRankup m_mo_quest_rankup;
	public ModalQuestReward m_mo_quest_reward;
	public ModalThrowQuestCheck m_mo_quest_throw;
	public ModalTargetReward m_mo_target_reward_simple;
	public ModalTargetReward m_mo_target_reward_multi;
	public ModalTargetReward m_mo_wanted_reward_simple;
	public ModalTargetReward m_mo_wanted_reward_multi;
	public ModalMonsterFilter m_mo_filter;
	public ModalOrderQuestCheck m_mo_order_quest_check;

	private SimpleStateMachineWaitCnt m_StateMachine;
	/// <summary>
	/// Depth the static UI camera had before _start set it to 3; _destroy writes it back.
	/// </summary>
	private float m_static_ui_depth;
	/// <summary>
	/// Panel opened by _sceneinitWait; _scenePanelWait polls this same index, so both must refer to
	/// one panel.
	/// </summary>
	MLHOfficePanelManager.Panel_Kind m_start_panel;

	[HideInInspector]
	public bool m_bUserMonster;


	//==============================================================
	// アクセサ.
	//==============================================================
	public MLHOfficePanelManager panelManager {
		get{ return this.m_PanelManager; }
	}
	
	public UIModalManager modalManager {
		get{ return this.m_ModalManager; }
	}
	

	//==============================================================
	// 関数.
	//==============================================================

	/// <summary>
	/// awake.
	/// </summary>
	protected override void _awake() {

	}
	
	/// <summary>
	/// start.
	/// </summary>
	protected override void _start() {
		// フェード初期化なし.
		FadeObject.FadeReset( false );

		this.m_StateMachine = new SimpleStateMachineWaitCnt();
		
		// シーン開始の初期状態にする.
		this.m_StateMachine.Goto( this._sceneInit );

		// Saves the old depth, then sets 3; in Unity a camera with higher depth renders later, so
		// this UI draws over cameras of lower depth.
		Camera uiCamera = StaticUIRoot.instance.GetComponentInChildren<Camera>();
		m_static_ui_depth = uiCamera.depth;
		uiCamera.depth = 3;

		m_bUserMonster = false;
		
	}

	
	/// <summary>
	/// update.
	/// </summary>
	protected override void _update( float i_DeltaTime ) {
		this.m_StateMachine.Update();
	}

	
	/// <summary>
	/// 破棄時.
	/// </summary>
	protected override void _destroy() {

		Camera uiCamera = StaticUIRoot.instance.GetComponentInChildren<Camera>();
		uiCamera.depth = m_static_ui_depth;

		MLTutorialManager.HideArrowAll();
		MLTutorialManager.RemoveBallon();
		MLTutorialManager.ResetActiveBtnList();
	}
	
	/// <summary>
	/// 待機.
	/// </summary>
	private void _wait( bool i_IsFirst ) {
		
	}
	
	/// <summary>
	/// シーンの初期ステートマシンの参照先になる.
	/// </summary>
	private void _sceneInit( bool i_IsFirst ) {
		// Without user data the step returns without moving on, so the check repeats on later
		// updates until the user exists.
		if( Global.param.user.user == null ) {
			return;
		}

		this.m_StateMachine.Goto( this._sceneinitWait );


	}


	private void _sceneinitWait( bool i_IsFirst ) {
		if( i_IsFirst == true ) {
			m_PanelManager.SetFotterSceneState( Panel_Footer.SCENE.ControlRoom );
			// The starting panel is picked only inside the callback given to CreateChara, so the
			// machine stays in this step until that callback runs.
			m_AdvChara.CreateChara( MLConstantEnum.SERIF.OFFICE_INTO_TOP, string.Empty, () => {
				switch( Global.commParam.ShotCutOrder )
				{
					// クエスト一覧
					case ShotCutKind.HunterOffice_Quest:
					{
						m_start_panel = MLHOfficePanelManager.Panel_Kind.Quest;
						Panel_Quest quest = (Panel_Quest)m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
						quest.m_type = 1;
						this.m_StateMachine.Goto( this._scenePanelWait );
					}
					break;

					// 報酬受け取り
					case ShotCutKind.HunterOffice_Reward:
					{
						// Rewards are claimed before any panel opens; the panel change and the
						// move to _scenePanelWait happen only in the success callback, so on an
						// error reply the scene stays in this step.
						ReqReceiveRewaed(
							( NReq_hunteroffice_receive_reward.ResponseData res ) => 
							{
								//報酬がある場合
								if( ( res.user_quest != null && res.user_quest.Length > 0 ) ||
									( res.user_target != null && res.user_target.Length > 0 ) ||
									( res.user_wanted != null && res.user_wanted.Length > 0 ) )
								{
									// Any non-empty quest, target or wanted list counts as a
									// reward; one user_target entry with the other two empty still
									// opens RewardOk.
									m_start_panel = MLHOfficePanelManager.Panel_Kind.RewardOk;
									Panel_RewardOk reward = (Panel_RewardOk)m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
									reward.SetReward(res);
								} else {
									m_start_panel = MLHOfficePanelManager.Panel_Kind.RewardNone;
									m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
								}
								this.m_StateMachine.Goto( this._scenePanelWait );
							}
						);
					}
					break;
					
					// 日替わりクエスト一覧
					case ShotCutKind.HunterOffice_Daily_Quest:
					{
						m_start_panel = MLHOfficePanelManager.Panel_Kind.Quest;
						Panel_Quest quest = (Panel_Quest)m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
						quest.m_type = 2;
						this.m_StateMachine.Goto( this._scenePanelWait );
					}
					break;
					
					// 日替わりモンスター一覧
					case ShotCutKind.HunterOffice_Daily_Maddog:
					{
						m_start_panel = MLHOfficePanelManager.Panel_Kind.MonstarWanted;
						Panel_MonsterWanted monster = (Panel_MonsterWanted)m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
						monster.m_is_reload = true;
						monster.m_type = 2;
						this.m_StateMachine.Goto( this._scenePanelWait );
					}
					break;

					// ターゲット一覧
					case ShotCutKind.HunterOffice_Daily_Target:
					{
						m_start_panel = MLHOfficePanelManager.Panel_Kind.Target;
						m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
						this.m_StateMachine.Goto( this._scenePanelWait );
					}
					break;

					// 他
					default:
					{
						m_start_panel = MLHOfficePanelManager.Panel_Kind.Top;
						m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
						this.m_StateMachine.Goto( this._scenePanelWait );
					}
					break;
				}
				// Cleared right after the switch so a later visit opens the top panel unless a new
				// shortcut is set; in the reward case this runs while the request is still
				// pending.
				Global.commParam.ShotCutOrder = ShotCutKind.None;

			});
		}
	}
	
	/// <summary>
	/// Polls the panel picked in _sceneinitWait and starts the scene once it reports its order
	/// complete.
	/// </summary>
	private void _scenePanelWait( bool i_IsFirst )
	{
		//パネル反応待ち
		if( m_PanelManager.IsOderCompByIndex( (int)m_start_panel ) == true ) {
			this.m_StateMachine.Goto( this._sceneBegin );
		}
	}

	/// <summary>
	/// The first call starts the music and the fade-in; later calls wait until the fade ends, then
	/// move to the idle _sceneUpdate step.
	/// </summary>
	private void _sceneBegin( bool i_IsFirst ) {
		if( i_IsFirst == true ) {
			//音楽
			AudioManager.PlayMusic( "bgm_006" );

			FadeObject.FadeInStart();
			
			// フェードインのためカウントを追加.
			this.m_StateMachine.SetWantCnt( 1 );
			
		} else {

			// フェード中の場合待機.
			if( FadeObject.IsFading() ) return;
			
			this.m_StateMachine.Goto( this._sceneUpdate );
		}
		
	}

	private void _sceneUpdate( bool i_IsFirst ) {

	}
	
	
	private void _sceneEndBefore( bool i_IsFirst ) {
		this.m_StateMachine.Goto( this._sceneChange );
	}
	
	private void _sceneChange( bool i_IsFirst ) {
		this.m_StateMachine.Goto( this._wait );
	}



	void OnGUI(){
	}


	public void ShowChara()
	{
		m_AdvChara.m_CharaMc.gameObject.SetActive( true );
	}

	public void HideChara()
	{
		m_AdvChara.m_CharaMc.gameObject.SetActive( false );
	}


	public void BgClear()
	{
		m_tex_bg.color = Color.white;
	}

	public void BgDark()
	{
	}
	
	/// <summary>
	/// Runs action once the user's enemy list is in Global.param, requesting it only until one
	/// request succeeds.
	/// </summary>
	public void LoadUserMonstar( System.Action action )
	{
		if( m_bUserMonster )
		{
			action();
		} else {
			NReq_hunteroffice_get_monster request = new NReq_hunteroffice_get_monster();
			request.start(
				( NReq_hunteroffice_get_monster.ResponseData res ) =>
				{
					InteractionBlocker.End();
					// エラーチェック.
					if( ErrorCheck.ResponceErrorCheck( res.header, true ) == true ) 
					{
					} else {
						// The list is stored before action runs and the flag is set after it; on
						// an error reply neither happens, so the next call requests again.
						Global.param.user.SetUserEnemyList( res.user_enemy );
						
						action();
						m_bUserMonster = true;
					}
					
				}
				);
			InteractionBlocker.Start(); // 操作を受け付けないようにする.
		}
	}

	/// <summary>
	/// Claims rewards and, on success, overwrites the quest and target masters and the user's
	/// quest, target, wanted, party, equipment, tank and item data in Global.param; on an error
	/// reply action is not called.
	/// </summary>
	public void ReqReceiveRewaed( System.Action< NReq_hunteroffice_receive_reward.ResponseData> action )
	{
		NReq_hunteroffice_receive_reward request = new NReq_hunteroffice_receive_reward();
		request.start(
			( NReq_hunteroffice_receive_reward.ResponseData res ) =>
			{
				InteractionBlocker.End();
				// エラーチェック.
				if( ErrorCheck.ResponceErrorCheck( res.header, true ) == true ) {
				} else {
					Global.param.master.SetMstQuestList( res.quest );
					Global.param.master.SetMstTargetList( res.target );
					Global.param.user.SetUserQuestList( res.user_quest );
					Global.param.user.SetUserTargetList( res.user_target );
					Global.param.user.SetUserWantedList( res.user_wanted );
					Global.param.user.SetUserParam( res.user_param );
					Global.param.user.SetUserTeam( res.user_team );
					Global.param.user.SetUserCharacterParam( res.user_character_param );
					Global.param.user.SetUserCharacterWeaponList( res.user_character_weapon, true );
					Global.param.user.SetUserCharacterArmorList( res.user_character_armor, true );
					Global.param.user.SetUserToolList( res.user_tool, true );
					Global.param.user.SetUserTankList( res.user_tank, false );
					Global.param.user.SetUserTankBaseList( res.user_tank_base, true );
					Global.param.user.SetUserTankPartsList( res.user_tank_parts, true );
					Global.param.user.SetUserTankOtherList( res.user_tank_other, true );
					Global.param.user.SetUserTankShellList( res.user_tank_shell, true );
					Global.param.user.SetUserGetItemList( res.user_get_item );


					// Runs after every store above, so action sees the updated data.
					action(res);
				}

			}
			);
		
		InteractionBlocker.Start(); // 操作を受け付けないようにする.
	}
}
