/*
 * Runs the result screen for a skill enhancement as a state machine. ShowWait enters _communicate,
 * which sends the skill request. Its callback writes the returned item into the global user lists
 * and keeps its skill level in m_next_skill_level, and then _effect plays a clip and changes
 * panels once the clip has stopped. StartPanel fills up to three skill rows with the selected
 * item's level and the new level. AfterShow enters _talk to send the success lines and enable the
 * receive button, and onClick returns to the previous panel.
 */
using UnityEngine;

public class Panel_GarageEnhanceSkillFinish : Panel_GarageBase {
	private const int SKILL_MAX	= 3;

	public UIModalManager	m_ModalManager;
	public MLAdvManager		mlAdvManager;

	public MLUIMovieClipGarage	m_MovieClip;

	public GaragePartsItem		m_item;

	public UIButton				m_bt_receive;

	/// <summary>
	/// New skill level from the response, or 0 when the response held none of the four item kinds.
	/// Every skill row shows it as the next level.
	/// </summary>
	private int					m_next_skill_level;

	[System.Serializable]
	public class SkillItem {
		public UISprite		m_sp_icon;
		public UILabel		m_tx_name;
		public UILabel		m_tx_prev_lv;
		public UILabel		m_tx_next_lv;
		public UISprite		m_sp_prev_lvmax;
		public UISprite		m_sp_next_lvmax;

		/// <summary>
		/// Shows or hides the whole row through the icon's parent object, so the icon must sit
		/// directly under the row's root.
		/// </summary>
		public void Show( bool f ){
			Transform tf = m_sp_icon.transform.parent;
			tf.gameObject.SetActive( f );
		}
		public void SetParam( BattleSkillParam param, int next_level ){
			m_sp_icon.spriteName = MLIcon.GetSkillIcon( param.category.category );
			m_tx_name.text = param.master.name;
			// The previous level is the level the skill master was loaded with; the next level is
			// the value passed in.
			AppUtility.SetMaxSkill(m_tx_prev_lv,m_sp_prev_lvmax,param.master.skill_id,param.master.level);
			AppUtility.SetMaxSkill(m_tx_next_lv,m_sp_next_lvmax,param.master.skill_id,next_level);
		}
	}
	public SkillItem[]				m_skill = new SkillItem[SKILL_MAX];

	//-------------------------------------------
	private void Start(){
		mlAdvManager.Initialize();
	}

	//-------------------------------------------
	protected void _beforeShowPanel( bool i_bFirst ){
		m_bt_receive.isEnabled = false;
		mlAdvManager.m_AdvWindowController.ClearMessage();

		m_item.SetItem( m_scene.m_param.sel_item.item_property_user );


		// Rows are filled in order for each present skill id, and empty or "0" ids are skipped, so
		// the rows stay packed: with skills 1 and 3 set, rows 0 and 1 are used and row 2 is
		// hidden. Every row uses the item's single skill_level as its old level.
		int num = 0;
		if ( string.IsNullOrEmpty( m_scene.m_param.sel_item.skill_id_1 ) == false && m_scene.m_param.sel_item.skill_id_1 != "0" ) {
			BattleSkillParam param = new BattleSkillParam();
			param.Init( m_scene.m_param.sel_item.skill_id_1 , m_scene.m_param.sel_item.skill_level , 0 );
			m_skill[num].SetParam( param , m_next_skill_level );
			m_skill[num].Show( true );
			num ++;
		}
		if ( string.IsNullOrEmpty( m_scene.m_param.sel_item.skill_id_2 ) == false && m_scene.m_param.sel_item.skill_id_2 != "0" ) {
			BattleSkillParam param = new BattleSkillParam();
			param.Init( m_scene.m_param.sel_item.skill_id_2 , m_scene.m_param.sel_item.skill_level , 0 );
			m_skill[num].SetParam( param , m_next_skill_level );
			m_skill[num].Show( true );
			num ++;
		}
		if ( string.IsNullOrEmpty( m_scene.m_param.sel_item.skill_id_3 ) == false && m_scene.m_param.sel_item.skill_id_3 != "0" ) {
			BattleSkillParam param = new BattleSkillParam();
			param.Init( m_scene.m_param.sel_item.skill_id_3 , m_scene.m_param.sel_item.skill_level , 0 );
			m_skill[num].SetParam( param , m_next_skill_level );
			m_skill[num].Show( true );
			num ++;
		}
		// Rows after the last filled one are hidden.
		for ( ; num<m_skill.Length ; ++num ) {
			m_skill[num].Show( false );
		}

		_endRady();
		m_StateMachine.Goto( _wait );
	}
	protected void _beforeShutPanel( bool i_bFirst ){
		_endRady();
		m_StateMachine.Goto( _wait );
	}
	
	[HideInInspector]
	public override void StartPanel(){
		m_StateMachine.Goto( _beforeShowPanel );
		base.StartPanel();
	}
	[HideInInspector]
	public override void ShutPanel(){
		m_StateMachine.Goto( _beforeShutPanel );
		base.ShutPanel();
	}

	public void AfterShow(){
		m_StateMachine.Goto( _talk );
	}


	//-------------------------------------------
	[HideInInspector]
	public override void ShowWait(){
		m_StateMachine.Goto( _communicate );
	}
	private void _communicate( bool i_bFirst ){
		// Same id layout as the enhancement request: only the slot for the item's table type is
		// non-zero.
		if ( i_bFirst ){
			UserItemParam user_item = m_scene.m_param.sel_item;
			long user_character_weapon_id	= 0;
			long user_character_armor_id	= 0;
			long user_tank_base_id			= 0;
			long user_tank_parts_id			= 0;
			if ( user_item.table_type == GarageDefine.USER_ITEM_TABLE_TYPE.USER_CHARACTER_WEAPON ){
				user_character_weapon_id	= user_item.user_item_id;
			}else if ( user_item.table_type == GarageDefine.USER_ITEM_TABLE_TYPE.USER_CHARACTER_ARMOR ){
				user_character_armor_id	= user_item.user_item_id;
			}else if ( user_item.table_type == GarageDefine.USER_ITEM_TABLE_TYPE.USER_TANK_BASE ){
				user_tank_base_id	= user_item.user_item_id;
			}else if ( user_item.table_type == GarageDefine.USER_ITEM_TABLE_TYPE.USER_TANK_PARTS ){
				user_tank_parts_id	= user_item.user_item_id;
			}

			NReq_garageenhance_enhance_skill api = new NReq_garageenhance_enhance_skill();
			api.start(
				user_character_weapon_id,
				user_character_armor_id,
				user_tank_base_id,
				user_tank_parts_id,
				m_scene.m_param.item_json,
				m_scene.m_param.gold,
				delegate( NReq_garageenhance_enhance_skill.ResponseData res ){
					// The block is released before the error check, so an error response also
					// unblocks input.
					InteractionBlocker.End();
					if (ErrorCheck.ResponceErrorCheck(res.header, true))
					{ return; }
					
					Global.param.user.SetUserParam( res.user_param );
					UserItemParam new_item = null;
					NR_parts_user_character saveChara = null;
					if ( res.user_character_weapon != null ){
						Global.param.user.user_character_weapon_list[ res.user_character_weapon.user_character_weapon_id ]
							= res.user_character_weapon;
						new_item = new UserItemParam( res.user_character_weapon );
						
						// キャラ装備の場合はアバター情報をサーバーから取得して更新
						saveChara = AppUtility.GetEquipChara(res.user_character_weapon);
					}else if ( res.user_character_armor != null ){
						Global.param.user.user_character_armor_list[ res.user_character_armor.user_character_armor_id ]
							= res.user_character_armor;
						new_item = new UserItemParam( res.user_character_armor );
						
						// キャラ装備の場合はアバター情報をサーバーから取得して更新
						saveChara = AppUtility.GetEquipChara(res.user_character_armor);
					}else if ( res.user_tank_base != null ){
						Global.param.user.user_tank_base_list[ res.user_tank_base.user_tank_base_id ]
							= res.user_tank_base;
						new_item = new UserItemParam( res.user_tank_base );
					}else if ( res.user_tank_parts != null ){
						Global.param.user.user_tank_parts_list[ res.user_tank_parts.user_tank_parts_id ]
							= res.user_tank_parts;
						new_item = new UserItemParam( res.user_tank_parts );
					}
					Global.param.user.SetUserToolList( res.user_tool, true );
					m_next_skill_level = (new_item==null) ? 0 : new_item.skill_level;
					
					// Character items wait for the avatar refresh before going to _effect. Tank
					// items go there at once, with no tank data refresh.
					if(saveChara != null)
					{
						AvatarDataUtil.Instance.UpdateServerParam(saveChara.user_character_id, ()=>
						{
							m_StateMachine.Goto( _effect );
						});
					}else{
						m_StateMachine.Goto( _effect );
					}
				}
			);
			// Input is blocked from the start of the request until its callback runs.
			InteractionBlocker.Start();
		}
	}
	private void _effect( bool i_bFirst ){
		// When i_bFirst is true, a single clip is started. Later calls wait until it is shown and
		// stopped, then change panels and idle.
		if ( i_bFirst ){
			m_MovieClip.Play(
				"s_mc_synthesis03" ,
				string.Empty ,
				delegate(){
					AudioManager.PlaySE( "se_097" );
				}
			);
		}else{
			if ( m_MovieClip.IsShow() == true && m_MovieClip.IsPlay() == false ){
				m_scene.panelManager.PanelChangeByGameObject( this.gameObject );
				m_StateMachine.Goto( _wait );
			}
		}
	}
	private void _talk( bool i_bFirst ){
		mlAdvManager.SendLines(
			MLConstantEnum.SERIF.GARAGE_SKILL_ENHANCE_SUCCESS ,
			string.Empty ,
			null ,
			true ,
			false ,
			false ,
			true
		);
		// The receive button, disabled when the panel was shown, becomes usable only after the
		// lines are sent.
		m_bt_receive.isEnabled = true;
		m_StateMachine.Goto( _wait );
	}

	//-------------------------------------------
	public void onClick(){
		// Hides the clip before going back to the previous panel.
		m_MovieClip.Hide();
		m_scene.panelManager.PanelChangePrev();
	}
}
