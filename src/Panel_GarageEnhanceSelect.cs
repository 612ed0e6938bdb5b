/*
 * Lists the user's items that can be enhanced, or whose skills can be raised, for a chosen tab,
 * thirty per page. The is_equip setter picks the mode before the panel shows. _beforeShowPanel
 * calls createItemInfo, which filters the user's weapon, armor, tank part and tank base lists into
 * m_items and sorts it, and then sets up the tabs. reloadList and onChangePage rebuild the visible
 * page from m_items by the selected tab's category. onClick and onBack return to the enhance top
 * panel, and onClick also passes the selected item.
 */
using UnityEngine;
using System;
using UniLinq;
using System.Collections.Generic;

public class Panel_GarageEnhanceSelect : Panel_GarageBase {
	private const int PAGE_ITEM_MAX = 30;

	[SpaceAttribute(5.0f)]
	public GarageItemList	m_item_list;
	public ML_UIPageChange	m_page;
	public GaragePartsItemTab	m_tab;
	public UILabel					m_tx_none;

	/// <summary>
	/// True lists items that have a next enhancement level in the master data; false lists items
	/// with a skill below its maximum.
	/// </summary>
	private bool					m_is_equip;
	private List<UserItemParam>		m_items = new List<UserItemParam>();
	

	public bool		is_equip {
		set{
			m_is_equip = value;
		}
	}

	//-------------------------------------------
	protected void _beforeShowPanel( bool i_bFirst ){
		createItemInfo();

		m_tab.Reset();
		m_tab.BtnEnable(GarageTabParam.Category_User_Charactor_Weapon,true);
		m_tab.BtnEnable(GarageTabParam.Category_User_Tank_Base,true);
		m_tab.BtnEnable(GarageTabParam.Category_User_Animal,true);
		// Tabs 4 to 6 are disabled, leaving the three categories that setList has empty-list
		// messages for.
		m_tab.BtnEnable(4,false);
		m_tab.BtnEnable(5,false);
		m_tab.BtnEnable(6,false);
		m_tab.sel = GarageTabParam.Category_User_Charactor_Weapon;
		// Any tab change goes back to page 0 and rebuilds the list.
		m_tab.action = (int sel)=>{
			reloadList();
		};

		reloadList();
		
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

	//-------------------------------------------
	private void createItemInfo(){
		m_items.Clear();

		Global.param.user.user_character_weapon_list.Do(
			e =>{
				if ( m_is_equip == true ){
					if(isEnhanceItem(e.Value.item_id,e.Value.porting_character_weapon_id,e.Value.enhance_num)){
						m_items.Add( new UserItemParam( e.Value ) );
					}
				}else{
					if(isSkillUpItem(e.Value.skill_level,e.Value.skill_id_1,e.Value.skill_id_2,e.Value.skill_id_3))
						m_items.Add( new UserItemParam( e.Value ) );
				}
			}
		);
		Global.param.user.user_character_armor_list.Do(
			e =>{
				if ( m_is_equip == true ){
					if(isEnhanceItem(e.Value.item_id,e.Value.porting_character_armor_id,e.Value.enhance_num)){
						m_items.Add( new UserItemParam( e.Value ) );
					}
				}else{
					if(isSkillUpItem(e.Value.skill_level,e.Value.skill_id_1,e.Value.skill_id_2,e.Value.skill_id_3))
						m_items.Add( new UserItemParam( e.Value ) );
				}
			}
		);
		Global.param.user.user_tank_parts_list.Do(
			e =>{
				// Tank parts and bases with an id of 0 or below are skipped.
				if ( e.Value.user_tank_parts_id > 0 ){
					if ( m_is_equip == true ){
						if(isEnhanceItem(e.Value.item_id,e.Value.porting_tank_parts_id,e.Value.enhance_num)){
							m_items.Add( new UserItemParam( e.Value ) );
						}
					}else{
						if(isSkillUpItem(e.Value.skill_level,e.Value.skill_id_1,e.Value.skill_id_2,e.Value.skill_id_3))
							m_items.Add( new UserItemParam( e.Value ) );
					}
				}
			}
		);
		Global.param.user.user_tank_base_list.Do(
			e =>{
				if ( e.Value.user_tank_base_id > 0 ){
					if ( m_is_equip == true ){
						// Tank bases pass no porting id, so the check uses their item_id. Their
						// skill ids come from master_data, not from the user record.
						if(isEnhanceItem(e.Value.item_id,null,e.Value.enhance_num)){
							m_items.Add( new UserItemParam( e.Value ) );
						}
					}else{
						if(isSkillUpItem(e.Value.skill_level,e.Value.master_data.skill_id_1,e.Value.master_data.skill_id_2,e.Value.master_data.skill_id_3))
							m_items.Add( new UserItemParam( e.Value ) );
					}
				}
			}
		);
		
		m_items.Sort( UserItemParam.SortItem );
	}
	
	/**
	 * 強化可能な装備かどうか
	 */
	private bool isEnhanceItem(string mst_item_id, string porting_id, int enhance_num){
		// The porting id is used when present. An id with more than two underscore-separated parts
		// is cut to its first two, e.g. a_b_c becomes a_b. The item qualifies when some master
		// enhance entry has that id and a level one above the current one, so an item at level 2
		// needs an entry for level 3.
		string porting_item_id = (!string.IsNullOrEmpty(porting_id)) ? porting_id : mst_item_id;
		string[] split_porting_item_id = porting_item_id.Split('_');
		string check_porting_item_id = (split_porting_item_id.Length > 2) ? string.Join("_",split_porting_item_id,0,2) : porting_item_id;
		foreach(KeyValuePair<int,NR_parts_mst_enhance> pawn in Global.param.master.mst_enhance_list){
			if((pawn.Value.enhance_item_id == check_porting_item_id) && pawn.Value.enhance_num == enhance_num + 1){
				return true;
			}
		}
		return false;
	}

	/**
	 * スキル強化可能アイテム判定
	 */
	private bool isSkillUpItem(int skill_level,string skill_id_1,string skill_id_2,string skill_id_3){
		string[] check_skill_list = new string[]{ skill_id_1, skill_id_2, skill_id_3 };
		foreach(string skill_id in check_skill_list){
			// Empty or "0" skill ids count as absent. One present skill below its maximum at the
			// shared skill_level is enough.
			if(!string.IsNullOrEmpty(skill_id) && skill_id != "0"){
				if(!AppUtility.IsMaxSkill(skill_id,skill_level))
					return true;
			}
		}
		
		return false;
	}

	private void setList(){
		m_item_list.ClearItem();

		List<UserItemParam> item = getItemList( m_tab.sel );
		// Page n shows items n*30 to n*30+29 of the tab's list, e.g. page 1 shows indices 30 to
		// 59. The loop stops early at the end of the list.
		int nPos = m_page.now * PAGE_ITEM_MAX;
		string sTypeText = string.Empty;
		for ( int n=nPos ; n<nPos+PAGE_ITEM_MAX ; ++n ){
			if ( n>=item.Count ){ break; }

			// ヘッダ情報の追加
			string sType = m_item_list.GetEqTypeString(item[n]);
			// A header is added whenever the type string changes from the previous item on this
			// page, so a page that starts partway through a type repeats that type's header. The
			// header count comes from all of m_items.
			if ( sTypeText != sType ){
				m_item_list.AddEqType(sType,m_item_list.GetKindCount(item[n],m_items));
				sTypeText = sType;
			}

			m_item_list.AddItem(item[n]);
		}
		m_item_list.Reposition();

		// With nothing on the page, the label shows a message chosen by mode and tab; otherwise
		// the label is cleared.
		if ( m_item_list.GetCount() == 0 ){
			// 0件の場合、メッセージを表示する。
			if ( m_is_equip == true ){
				switch ( m_tab.sel ) {
				case GarageTabParam.Category_User_Charactor_Weapon:
					m_tx_none.text = "強化可能な人間装備がありません。";
					break;
				case GarageTabParam.Category_User_Animal:
					m_tx_none.text = "強化可能なアニマル装備がありません。";
					break;
				case GarageTabParam.Category_User_Tank_Base:
					m_tx_none.text = "強化可能な戦車装備がありません。";
					break;
				}
			}else{
				switch ( m_tab.sel ) {
				case GarageTabParam.Category_User_Charactor_Weapon:
					m_tx_none.text = "スキル強化可能な人間装備がありません。";
					break;
				case GarageTabParam.Category_User_Animal:
					m_tx_none.text = "スキル強化可能なアニマル装備がありません。";
					break;
				case GarageTabParam.Category_User_Tank_Base:
					m_tx_none.text = "スキル強化可能な戦車装備がありません。";
					break;
				}
			}
		} else {
			m_tx_none.text = string.Empty;
		}
	}

	private void reloadList(){
		int num = getItemNum( m_tab.sel );
		updatePage( 0 , num );
		setList();
	}
	/// <summary>
	/// Sets the current page and the page count without rebuilding the list.
	/// </summary>
	private void setPage( int page_now ){
		int num = getItemNum( m_tab.sel );
		updatePage( page_now , num );
	}
	private void updatePage( int page_now , int item_num ){
		int page_max;
		// The page count rounds up: 31 items give 2 pages and 30 give 1. Zero or one item gives 1
		// page.
		if ( item_num > 1 ){
			page_max = (int)System.Math.Ceiling( (double)(item_num/(double)PAGE_ITEM_MAX) );
		} else {
			page_max = 1;
		}
		m_page.max = page_max;
		m_page.now = page_now;
	}
	private int getItemNum( int category ){
		int num = 0;
		m_items.Where( e=> e.category==category ).Do( _=>num ++ );
		return num;
	}
	private List<UserItemParam> getItemList( int category ){
		List<UserItemParam> list = new List<UserItemParam>();
		m_items.Where( e=> e.category==category ).Do( e=>list.Add(e) );
		return list;
	}

	//-------------------------------------------
	/**
	 * 戻る
	 */
	public void onBack(){
		m_scene.panelManager.PanelChangeByIndex( (int)MLGaragePanelManager.Panel_Kind.EnhanceTop );
	}
	public void onClick(){
		// 選んだ装備をセットするパネルに遷移
		Panel_GarageEnhanceTop garage = (Panel_GarageEnhanceTop)m_scene.panelManager.PanelChangeByIndex( (int)MLGaragePanelManager.Panel_Kind.EnhanceTop );
		// The selected item is passed to the panel instance that PanelChangeByIndex returns, after
		// the change.
		garage.SetUserItemParam(m_item_list.sel_item);
	}
	/**
	 * ページ変更
	 * PageタブのChangedStateに登録する
	 */
	public void onChangePage(){
		setList();
	}
}
