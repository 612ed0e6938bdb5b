/*
 * Runs the result screen for an equipment enhancement as a state machine. ShowWait enters
 * _communicate, which sends the enhancement request. Its callback writes the returned item into
 * the global user lists, keeps the item in m_new_item and the level gain in m_add_enhance, and
 * then moves to _effect. _effect plays a clip and changes panels once the clip has stopped.
 * StartPanel later shows the item before and after, AfterShow enters _talk for the success lines
 * and a modal of newly opened tank slots, and onClick returns to the previous panel.
 * _beforeShowPanel and _talk read what the callback stored, so the request has to finish first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_GarageEnhanceItemFinish : Panel_GarageBase {
	public UIModalManager	m_ModalManager;
	public MLAdvManager		mlAdvManager;

	public MLUIMovieClipGarage	m_MovieClip;

	[SpaceAttribute(5.0f)]
	public GaragePartsItem		m_item;
	public GarageItemViewUI		m_item_view;

	public UIButton				m_bt_receive;

	/// <summary>
	/// Levels gained by the last request: the response item's level minus the selected item's
	/// level, e.g. 4 to 6 gives 2. A gain of 2 or more picks the s_mc_synthesis02 clip and the
	/// huge-success lines; any other gain picks the plain ones.
	/// </summary>
	private int					m_add_enhance;

	/// <summary>
	/// Item built from the response. While it is null the panel shows the selected item with no
	/// gain label.
	/// </summary>
	private	UserItemParam		m_new_item = null;

	//-------------------------------------------
	private void Start(){
		mlAdvManager.Initialize();
	}

	//-------------------------------------------
	protected void _beforeShowPanel( bool i_bFirst ){
		// The receive button stays disabled until _talk has run, so the result cannot be left
		// before the lines are sent.
		m_bt_receive.isEnabled = false;
		mlAdvManager.m_AdvWindowController.ClearMessage();

		if ( m_new_item != null ){
			m_item.SetItem( m_new_item.item_property_user );
			m_item.m_tx_num.text = AppUtility.GetEnhanceNumText(m_add_enhance);
		}else{
			m_item.SetItem( m_scene.m_param.sel_item.item_property_user );
		}
		// The view gets the selected item as the before side and the response item, or null, as
		// the after side.
		m_item_view.SetParam(
			m_scene.m_param.sel_item.item_property_user ,
			m_new_item!=null? m_new_item.item_property_user : null );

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
		if ( i_bFirst ){
			// Only the id slot matching the item's table type is filled; the other three go out as
			// 0, e.g. a tank base sends 0, 0, its id, 0.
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

			NReq_garageenhance_enhance_equip api = new NReq_garageenhance_enhance_equip();
			api.start(
				user_character_weapon_id,
				user_character_armor_id,
				user_tank_base_id,
				user_tank_parts_id,
				m_scene.m_param.item_json,
				m_scene.m_param.gold,
				delegate( NReq_garageenhance_enhance_equip.ResponseData res ){
					// The blocker ends before the error check, so input is released even when an
					// error response makes the callback return early.
					InteractionBlocker.End();
					if (ErrorCheck.ResponceErrorCheck(res.header, true))
					{ return; }
					
					// Read before any list is updated, because the gain is this level subtracted
					// from the response item's level.
					int before_enhance_num = m_scene.m_param.sel_item.enhance_num;
					NR_parts_user_character saveChara = null;
					NR_parts_user_tank saveTank = null;
					Global.param.user.SetUserParam( res.user_param );
					m_new_item = null;
					if ( res.user_character_weapon != null ){
						Global.param.user.user_character_weapon_list[ res.user_character_weapon.user_character_weapon_id ]
							= res.user_character_weapon;
						m_new_item = new UserItemParam( res.user_character_weapon );
						
						// キャラ装備の場合はアバター情報をサーバーから取得して更新
						saveChara = AppUtility.GetEquipChara(res.user_character_weapon);
					}else if ( res.user_character_armor != null ){
						Global.param.user.user_character_armor_list[ res.user_character_armor.user_character_armor_id ]
							= res.user_character_armor;
						m_new_item = new UserItemParam( res.user_character_armor );
						
						// キャラ装備の場合はアバター情報をサーバーから取得して更新
						saveChara = AppUtility.GetEquipChara(res.user_character_armor);
					}else if ( res.user_tank_base != null ){
						Global.param.user.user_tank_base_list[ res.user_tank_base.user_tank_base_id ]
							= res.user_tank_base;
						m_new_item = new UserItemParam( res.user_tank_base );
						
						// タンク装備の場合はタンク情報を更新
						saveTank = AppUtility.GetEquipTank(res.user_tank_base);
					}else if ( res.user_tank_parts != null ){
						Global.param.user.user_tank_parts_list[ res.user_tank_parts.user_tank_parts_id ]
							= res.user_tank_parts;
						m_new_item = new UserItemParam( res.user_tank_parts );
						
						// タンク装備の場合はタンク情報を更新
						saveTank = AppUtility.GetEquipTank(res.user_tank_parts);
					}
					Global.param.user.SetUserToolList( res.user_tool, true );
					m_add_enhance = m_new_item.enhance_num - before_enhance_num;
					
					// Tank items refresh tank data at once. Character items go to _effect only in
					// the completion callback of the server avatar refresh, so the effect waits
					// for that call.
					if (saveTank != null)
						TankDataUtil.Instance.UpdateTankData(saveTank);
						
					if(saveChara != null)
					{
						AvatarDataUtil.Instance.UpdateServerParam(saveChara.user_character_id, ()=>
						{
							m_StateMachine.Goto(_effect);
						});
					}else{
						m_StateMachine.Goto( _effect );
					}
				}
			);
			// Input is blocked once the request is started; the callback ends the block.
			InteractionBlocker.Start();
		}
	}
	/// <summary>
	/// When i_bFirst is true, the clip is chosen by m_add_enhance and started. On later calls the
	/// state waits until the clip is shown and no longer playing, then changes panels and idles in
	/// _wait.
	/// </summary>
	private void _effect( bool i_bFirst ){
		if ( i_bFirst ){
			if ( m_add_enhance > 1 ){
				m_MovieClip.Play(
					"s_mc_synthesis02" ,
					string.Empty ,
					delegate(){
						AudioManager.PlaySE( "se_097" );
					}
				);
			}else{
				m_MovieClip.Play(
					"s_mc_synthesis01" ,
					string.Empty ,
					delegate(){
						AudioManager.PlaySE( "se_097" );
					}
				);
			}
		}else{
			if ( m_MovieClip.IsShow() == true && m_MovieClip.IsPlay() == false ){
				m_scene.panelManager.PanelChangeByGameObject( this.gameObject );
				m_StateMachine.Goto( _wait );
			}
		}
	}
	/// <summary>
	/// Sends the success lines. For tank bases of MAIN or SUB type it then compares the master slot
	/// data at the old and new levels and lists each slot that opened. The old level is rebuilt as
	/// the new level minus the gain, e.g. new level 5 with gain 2 compares level 3 data with level
	/// 5.
	/// </summary>
	private void _talk( bool i_bFirst ){
		if ( m_add_enhance > 1 ){
			mlAdvManager.SendLines(
				MLConstantEnum.SERIF.GARAGE_ENHANCE_HUGE_SUCCESS ,
				string.Empty ,
				null ,
				true ,
				false ,
				false ,
				true
			);
		}else{
			mlAdvManager.SendLines(
				MLConstantEnum.SERIF.GARAGE_ENHANCE_SUCCESS ,
				string.Empty ,
				null ,
				true ,
				false ,
				false ,
				true
			);
		}

		string text = string.Empty;
		if(m_scene.m_param.sel_item.table_type == GarageDefine.USER_ITEM_TABLE_TYPE.USER_TANK_BASE){
			if(m_scene.m_param.sel_item.type == GarageDefine.USER_ITEM_TYPE.MAIN || m_scene.m_param.sel_item.type == GarageDefine.USER_ITEM_TYPE.SUB){
				List<string> text_list = new List<string>();
				int after_enhance = m_new_item.enhance_num;
				int before_enhance = after_enhance - m_add_enhance;
				NR_parts_mst_tank_slot before_data = Global.param.master.GetMstTankSlotDataByEnhanceNum(m_new_item.mst_id,before_enhance,true);
				NR_parts_mst_tank_slot after_data = Global.param.master.GetMstTankSlotDataByEnhanceNum(m_new_item.mst_id,after_enhance,true);
				// mainスロット
				int[] after_main_slot_list = new int[]{int.Parse(after_data.main_slot_1),int.Parse(after_data.main_slot_2),int.Parse(after_data.main_slot_3)};
				int[] before_main_slot_list = new int[]{int.Parse(before_data.main_slot_1),int.Parse(before_data.main_slot_2),int.Parse(before_data.main_slot_3)};
				for(int i = 0; i < 3; i++){
					if(after_main_slot_list[i] - before_main_slot_list[i] > 0){
						int j = i + 1;
						text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_slot),TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_MAIN),j));
					}
				}
				// subスロット
				int[] after_sub_slot_list = new int[]{int.Parse(after_data.sub_slot_1),int.Parse(after_data.sub_slot_2),int.Parse(after_data.sub_slot_3)};
				int[] before_sub_slot_list = new int[]{int.Parse(before_data.sub_slot_1),int.Parse(before_data.sub_slot_2),int.Parse(before_data.sub_slot_3)};
				for(int i = 0; i < 3; i++){
					if(after_sub_slot_list[i] - before_sub_slot_list[i] > 0){
						int j = i + 1;
						text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_slot),TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_SUB),j));
					}
				}
				// seスロット
				int[] after_se_slot_list = new int[]{int.Parse(after_data.se_slot_1),int.Parse(after_data.se_slot_2),int.Parse(after_data.se_slot_3)};
				int[] before_se_slot_list = new int[]{int.Parse(before_data.se_slot_1),int.Parse(before_data.se_slot_2),int.Parse(before_data.se_slot_3)};
				for(int i = 0; i < 3; i++){
					if(after_se_slot_list[i] - before_se_slot_list[i] > 0){
						int j = i + 1;
						text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_slot),TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_SE),j));
					}
				}
				// cunit
				for(int i = before_data.cunit_max + 1; i <= after_data.cunit_max; i++){
					text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_slot),TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_CUNIT),i));
				}
				// engine
				for(int i = before_data.engine_max + 1; i <= after_data.engine_max; i++){
					text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_slot),TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_ENGINE),i));
				}
				// accessory
				for(int i = before_data.accessory_max + 1; i <= after_data.accessory_max; i++){
					text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_slot),TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_ACCESSORY),i));
				}
				// その他枠
				for(int i = before_data.other_max + 1; i <= after_data.other_max; i++){
					text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_slot_other),i));
				}
				// シェル
				if(before_data.shell_max != after_data.shell_max){
					text_list.Add(string.Format(TextGet.GetText(StringTableKeys.KEY.enhancement_result_add_shell),after_data.shell_max));
				}
				text = string.Join("\n",text_list.ToArray());
			}
		}
		
		// Other items, and tank bases with no slot gains, leave text empty, so the modal opens
		// only when at least one line was built.
		if(!string.IsNullOrEmpty(text))
		{
			m_ModalManager.Open<GarageModalEnhanceResult>( m_scene.m_mo_enhance_result ).Args(text);
		}

		m_bt_receive.isEnabled = true;
		m_StateMachine.Goto( _wait );
	}

	//-------------------------------------------
	public void onClick(){
		// Disabled before the panel change so that a repeated click does nothing.
		m_bt_receive.isEnabled = false;
		m_MovieClip.Hide();
		m_scene.panelManager.PanelChangePrev();
	}

}
