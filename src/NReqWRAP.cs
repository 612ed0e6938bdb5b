/*
 * Wraps each server request type in a static method that builds a new NReq_ object, passes the
 * caller's arguments to its start method unchanged, and supplies a handler for the response. The
 * handler copies fields of the response into the shared game state. Reference tables go to
 * Global.param.master and player data goes to Global.param.user. After those writes the handler
 * invokes the optional doneCallback, so code that runs in the callback reads state that already
 * reflects the response. Methods whose handler has no setters keep nothing from the response and
 * signal only completion.
 */
using System;
using UnityEngine;

//これは自動生成するのでいじらないように
public static partial class NReqWRAP
{
	/// <summary>
	/// name_list goes to the request as given. The handler feeds each table field of the response
	/// to its matching master setter, and doneCallback runs only after the last one, so a caller
	/// waiting on it can read any of these tables.
	/// </summary>
	static public void base_get_master_data(string name_list, System.Action doneCallback)
	{
		new NReq_base_get_master_data().start(name_list, (res) =>
		{
			// Each setter receives the response field exactly as decoded, null or empty included.
			// This wrapper does not check that a table came back.
			Global.param.master.SetMstMapList(res.map);
			Global.param.master.SetMstMapEncountList(res.map_encount);
			Global.param.master.SetMstMapFlagList(res.map_flag);
			Global.param.master.SetMstCampList(res.camp);
			Global.param.master.SetMstRoomList(res.room);
			Global.param.master.SetMstCharacterWeaponList(res.character_weapon);
			Global.param.master.SetMstCharacterArmorList(res.character_armor);
			Global.param.master.SetMstDungeonList(res.dungeon);
			Global.param.master.SetMstDungeonDetailList(res.dungeon_detail);
			Global.param.master.SetMstBattleList(res.battle);
			Global.param.master.SetMstBattlePatternList(res.battle_pattern);
			Global.param.master.SetMstBattleConditionList(res.battle_condition);
			Global.param.master.SetMstBattleActionList(res.battle_action);
			Global.param.master.SetMstBattleActionTypeList(res.battle_action_type);
			Global.param.master.SetMstBattleAbnormalList(res.battle_abnormal);
			Global.param.master.SetMstEnemyList(res.enemy);
			Global.param.master.SetMstEncountDetailList(res.encount_detail);
			Global.param.master.SetMstMachineList(res.machine);
			Global.param.master.SetMstMachineItemList(res.machine_item);
			Global.param.master.SetMstHunterRankList(res.hunter_rank);
			Global.param.master.SetMstFlagList(res.flag);
			Global.param.master.SetMstFlagConditionList(res.flag_condition);
			Global.param.master.SetMstTitleList(res.title);
			Global.param.master.SetMstTitleConditionList(res.title_condition);
			Global.param.master.SetMstInitCharacterList(res.init_character);
			Global.param.master.SetMstInitCharacterNameList(res.init_character_name);
			Global.param.master.SetMstCharacterGrowthList(res.character_growth);
			Global.param.master.SetMstCharacterLevelList(res.character_level);
			Global.param.master.SetMstTankBaseList(res.tank_base);
			Global.param.master.SetMstTankSlotList(res.tank_slot);
			Global.param.master.SetMstTankPartsList(res.tank_parts);
			Global.param.master.SetMstTankOtherList(res.tank_other);
			Global.param.master.SetMstTankShellList(res.tank_shell);
			Global.param.master.SetMstTankDecalList(res.tank_decal);
			Global.param.master.SetMstInitTankList(res.init_tank);
			Global.param.master.SetMstInitTurretList(res.init_turret);
			Global.param.master.SetMstToolList(res.tool);
			Global.param.master.SetMstToolEffectList(res.tool_effect);
			Global.param.master.SetMstSkillList(res.skill);
			Global.param.master.SetMstSkillDetailList(res.skill_detail);
			Global.param.master.SetMstSkillEffectList(res.skill_effect);
			Global.param.master.SetMstEnemySkillList(res.enemy_skill);
			// The response field here is g_operator, while the setter is named for the operator
			// list; both names stand as the request and master classes define them.
			Global.param.master.SetMstOperatorList(res.g_operator);
			Global.param.master.SetMstStaffList(res.staff);
			Global.param.master.SetMstSerifList(res.serif);
			Global.param.master.SetMstDismantleList(res.dismantle);
			Global.param.master.SetMstEnhanceList(res.enhance);
			// metal_ticket feeds SetMstMLTicketList, the same setter charge_get_mt feeds with
			// res.mt. That table holds whatever the later of the two responses supplied, depending
			// on how the setter stores it.
			Global.param.master.SetMstMLTicketList(res.metal_ticket);
			Global.param.master.SetMstVoiceList(res.voice);
			Global.param.master.SetMstVoicePackList(res.voice_pack);
			Global.param.master.SetMstStaffRollList(res.staff_roll);
			
			// The null check lets callers pass null when they need only the state update. The same
			// guard ends every handler below.
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// gacha_id, draw_num, type and price go to the request unchanged. The response refreshes user
	/// params, tanks, obtained items and voice packs before the callback.
	/// </summary>
	static public void gacha_exec_gacha(string gacha_id, int draw_num, int type, int price, System.Action doneCallback)
	{
		new NReq_gacha_exec_gacha().start(gacha_id, draw_num, type, price, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			Global.param.user.SetUserVoicePackList(res.user_voice_pack);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// No argument is range-checked here, so a negative or zero num, gold, mt or helper_point
	/// reaches the request as is. The reply also refreshes user_detail, unlike the gacha call.
	/// </summary>
	static public void shop_buy_shop_item(string shop_item_id, int num, int gold, int mt, int helper_point, System.Action doneCallback)
	{
		new NReq_shop_buy_shop_item().start(shop_item_id, num, gold, mt, helper_point, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			Global.param.user.SetUserDetail(res.user_detail);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Only user_param is refreshed, so any other change the odaijin action causes is not copied
	/// into local state by this wrapper.
	/// </summary>
	static public void bar_exec_odaijin(int odaijin_type, int gold, System.Action doneCallback)
	{
		new NReq_bar_exec_odaijin().start(odaijin_type, gold, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The bar menu table is not part of base_get_master_data, so it is filled only by this call or
	/// by bar_order_bar_menu.
	/// </summary>
	static public void bar_get_bar_menu(System.Action doneCallback)
	{
		new NReq_bar_get_bar_menu().start((res) =>
		{
			Global.param.master.SetMstBarMenuList(res.bar_menu);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The odaijin table is filled only here. Nothing in base_get_master_data sets it.
	/// </summary>
	static public void bar_get_odaijin(System.Action doneCallback)
	{
		new NReq_bar_get_odaijin().start((res) =>
		{
			Global.param.master.SetMstOdaijinList(res.odaijin);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// One response updates both stores: user doping and params in Global.param.user, and the bar
	/// menu table in Global.param.master. All three are written before doneCallback runs.
	/// </summary>
	static public void bar_order_bar_menu(string bar_menu_id, int gold, System.Action doneCallback)
	{
		new NReq_bar_order_bar_menu().start(bar_menu_id, gold, (res) =>
		{
			Global.param.user.SetUserDoping(res.user_doping);
			Global.param.user.SetUserParam(res.user_param);
			Global.param.master.SetMstBarMenuList(res.bar_menu);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// user_tool_ids is a single string handed to the request unchanged. Only user_param is
	/// refreshed afterwards.
	/// </summary>
	static public void bar_sell_topic_item(string user_tool_ids, int gold, System.Action doneCallback)
	{
		new NReq_bar_sell_topic_item().start(user_tool_ids, gold, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The response is not read, so doneCallback is the caller's only signal that the transition
	/// request completed.
	/// </summary>
	static public void base_finalize_transition(string device_id, string transition_code, string password, System.Action doneCallback)
	{
		new NReq_base_finalize_transition().start(device_id, transition_code, password, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Login fills seven parts of the user store at once: params, detail, doping, tanks, voice
	/// packs, obtained items and wanted list. Later calls refresh subsets of these through the same
	/// setters.
	/// </summary>
	static public void base_login(string device_id, int is_create, string device_token, System.Action doneCallback)
	{
		new NReq_base_login().start(device_id, is_create, device_token, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserDetail(res.user_detail);
			Global.param.user.SetUserDoping(res.user_doping);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserVoicePackList(res.user_voice_pack);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			Global.param.user.SetUserWantedList(res.user_wanted);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Nothing from the reply is kept; the callback only marks completion.
	/// </summary>
	static public void base_start(System.Action doneCallback)
	{
		new NReq_base_start().start((res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Every result_*_json argument and delete_tank_other_json must already be serialized by the
	/// caller, since they are passed through as strings. The reply refreshes params, tanks,
	/// obtained items and the wanted list.
	/// </summary>
	static public void battle_end_battle(string battle_token, int result, int get_gold, int get_exp, int critical_num, string result_enemy_json, string result_character_json, string result_tank_json, string result_tank_shell_json, string result_tank_parts_json, string result_tool_json, string delete_tank_other_json, System.Action doneCallback)
	{
		new NReq_battle_end_battle().start(battle_token, result, get_gold, get_exp, critical_num, result_enemy_json, result_character_json, result_tank_json, result_tank_shell_json, result_tank_parts_json, result_tool_json, delete_tank_other_json, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			Global.param.user.SetUserWantedList(res.user_wanted);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// No state is written, so ending a continue changes nothing locally until another call
	/// refreshes the user store.
	/// </summary>
	static public void battle_end_continue(string battle_token, System.Action doneCallback)
	{
		new NReq_battle_end_continue().start(battle_token, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// battle_token is supplied by the caller and nothing from the response is stored. Any battle
	/// data the server returns stays inside the request object.
	/// </summary>
	static public void battle_start_battle(string map_id, string dungeon_detail_id, string area_id, string wanted_id, int tutorial_battle_no, string debug_encount_id, string battle_token, System.Action doneCallback)
	{
		new NReq_battle_start_battle().start(map_id, dungeon_detail_id, area_id, wanted_id, tutorial_battle_no, debug_encount_id, battle_token, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// mt and no_lp_num go to the request as given, and only user_param is refreshed from the
	/// reply.
	/// </summary>
	static public void battle_start_continue(string battle_token, int mt, int no_lp_num, System.Action doneCallback)
	{
		new NReq_battle_start_continue().start(battle_token, mt, no_lp_num, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The reply is not stored, so any result of the birth check is not kept by this wrapper.
	/// </summary>
	static public void charge_check_birth(System.Action doneCallback)
	{
		new NReq_charge_check_birth().start((res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Like charge_check_birth, this keeps nothing, and doneCallback carries no result.
	/// </summary>
	static public void charge_check_purchase(string mt_id, System.Action doneCallback)
	{
		new NReq_charge_check_purchase().start(mt_id, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// transaction_id is a long and is passed with receipt and signature unchanged. Only user_param
	/// is refreshed once the server answers.
	/// </summary>
	static public void charge_complete_purchase(long transaction_id, string receipt, string signature, System.Action doneCallback)
	{
		new NReq_charge_complete_purchase().start(transaction_id, receipt, signature, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The ticket table arrives here as res.mt and goes through the same setter
	/// base_get_master_data uses.
	/// </summary>
	static public void charge_get_mt(System.Action doneCallback)
	{
		new NReq_charge_get_mt().start((res) =>
		{
			Global.param.master.SetMstMLTicketList(res.mt);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The response is discarded. A caller that needs data from the prepare step cannot get it
	/// through this wrapper.
	/// </summary>
	static public void charge_prepare_purchase(string mt_id, System.Action doneCallback)
	{
		new NReq_charge_prepare_purchase().start(mt_id, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Whatever name is requested, the handler stores only encount_detail, through the same setter
	/// base_get_master_data uses.
	/// </summary>
	static public void debugapi_get_master_data(string name, System.Action doneCallback)
	{
		new NReq_debugapi_get_master_data().start(name, (res) =>
		{
			Global.param.master.SetMstEncountDetailList(res.encount_detail);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// db and sql are forwarded as plain strings, and the reply is not kept.
	/// </summary>
	static public void debugapi_sql(string db, string sql, System.Action doneCallback)
	{
		new NReq_debugapi_sql().start(db, sql, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// No state is copied back, so a caller must make another request to see what the starter kit
	/// changed.
	/// </summary>
	static public void debugapi_starter_kit(System.Action doneCallback)
	{
		new NReq_debugapi_starter_kit().start((res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// machine_id, machine_item_id and price are forwarded unchanged. Params, tanks and obtained
	/// items are refreshed from the reply.
	/// </summary>
	static public void dungeon_buy_machine_item(string machine_id, string machine_item_id, int price, System.Action doneCallback)
	{
		new NReq_dungeon_buy_machine_item().start(machine_id, machine_item_id, price, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// No user state is refreshed when the dungeon ends.
	/// </summary>
	static public void dungeon_end_dungeon(string map_id, string dungeon_detail_id, System.Action doneCallback)
	{
		new NReq_dungeon_end_dungeon().start(map_id, dungeon_detail_id, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Refreshes the same three user parts as dungeon_get_treasure.
	/// </summary>
	static public void dungeon_get_deposit(string map_id, string dungeon_detail_id, System.Action doneCallback)
	{
		new NReq_dungeon_get_deposit().start(map_id, dungeon_detail_id, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The dungeon data in the reply is not stored by this wrapper.
	/// </summary>
	static public void dungeon_get_dungeon(string map_id, string dungeon_id, System.Action doneCallback)
	{
		new NReq_dungeon_get_dungeon().start(map_id, dungeon_id, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// is_deposit is an int flag passed through as given. The reply refreshes params, tanks and
	/// obtained items, the same as for a deposit pickup.
	/// </summary>
	static public void dungeon_get_treasure(string map_id, string dungeon_detail_id, int is_deposit, System.Action doneCallback)
	{
		new NReq_dungeon_get_treasure().start(map_id, dungeon_detail_id, is_deposit, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Only the user object detail list is set from the reply.
	/// </summary>
	static public void dungeon_start_dungeon(string map_id, string dungeon_detail_id, System.Action doneCallback)
	{
		new NReq_dungeon_start_dungeon().start(map_id, dungeon_detail_id, (res) =>
		{
			Global.param.user.SetUserObjectDetailList(res.user_object_detail);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// SetUserFriendList is called twice, first with user_friend and then with new_user_friend. The
	/// list left afterwards depends on whether that setter replaces or merges.
	/// </summary>
	static public void friend_accept_friend_request(long friend_user_id, System.Action doneCallback)
	{
		new NReq_friend_accept_friend_request().start(friend_user_id, (res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			Global.param.user.SetUserFriendList(res.new_user_friend);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Each friend call from here on except get_user and search_user feeds the reply's user_friend
	/// and user_summary to the same two setters, in that order.
	/// </summary>
	static public void friend_cancel_friend_request(long friend_user_id, System.Action doneCallback)
	{
		new NReq_friend_cancel_friend_request().start(friend_user_id, (res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void friend_decline_friend_request(long friend_user_id, System.Action doneCallback)
	{
		new NReq_friend_decline_friend_request().start(friend_user_id, (res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void friend_delete_friend(long friend_user_id, System.Action doneCallback)
	{
		new NReq_friend_delete_friend().start(friend_user_id, (res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void friend_get_friend(System.Action doneCallback)
	{
		new NReq_friend_get_friend().start((res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void friend_get_friend_requests(System.Action doneCallback)
	{
		new NReq_friend_get_friend_requests().start((res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void friend_get_my_friend_requests(System.Action doneCallback)
	{
		new NReq_friend_get_my_friend_requests().start((res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The target user's character params and tank go through the same user setters used for the
	/// player's own data, so they land in Global.param.user.
	/// </summary>
	static public void friend_get_user(long target_user_id, System.Action doneCallback)
	{
		new NReq_friend_get_user().start(target_user_id, (res) =>
		{
			Global.param.user.SetUserCharacterParam(res.user_character_param);
			Global.param.user.SetUserTank(res.user_tank);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The search result is not stored. The caller gets only the completion callback.
	/// </summary>
	static public void friend_search_user(string player_id, System.Action doneCallback)
	{
		new NReq_friend_search_user().start(player_id, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void friend_send_friend_request(long friend_user_id, System.Action doneCallback)
	{
		new NReq_friend_send_friend_request().start(friend_user_id, (res) =>
		{
			Global.param.user.SetUserFriendList(res.user_friend);
			Global.param.user.SetUserSummaryList(res.user_summary);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// The gacha history, lineup and list calls keep no part of their replies.
	/// </summary>
	static public void gacha_get_gacha_history(string gacha_id, System.Action doneCallback)
	{
		new NReq_gacha_get_gacha_history().start(gacha_id, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void gacha_get_gacha_lineup(string gacha_id, System.Action doneCallback)
	{
		new NReq_gacha_get_gacha_lineup().start(gacha_id, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void gacha_get_gacha_list(int gacha_type, System.Action doneCallback)
	{
		new NReq_gacha_get_gacha_list().start(gacha_type, (res) =>
		{
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Completing a develop with mt refreshes the develop list, params, tanks and obtained items.
	/// receive_develop refreshes the same set.
	/// </summary>
	static public void garagedevelop_complete_develop(int no, int mt, System.Action doneCallback)
	{
		new NReq_garagedevelop_complete_develop().start(no, mt, (res) =>
		{
			Global.param.user.SetUserDevelopList(res.user_develop);
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Three tool id and count pairs plus gold are forwarded unchanged. Only the develop list and
	/// params are refreshed, since nothing is received yet.
	/// </summary>
	static public void garagedevelop_exec_develop(int no, int develop_type, string tool_id_1, int user_tool_num_1, string tool_id_2, int user_tool_num_2, string tool_id_3, int user_tool_num_3, int gold, System.Action doneCallback)
	{
		new NReq_garagedevelop_exec_develop().start(no, develop_type, tool_id_1, user_tool_num_1, tool_id_2, user_tool_num_2, tool_id_3, user_tool_num_3, gold, (res) =>
		{
			Global.param.user.SetUserDevelopList(res.user_develop);
			Global.param.user.SetUserParam(res.user_param);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void garagedevelop_get_develop(System.Action doneCallback)
	{
		new NReq_garagedevelop_get_develop().start((res) =>
		{
			Global.param.user.SetUserDevelopList(res.user_develop);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void garagedevelop_receive_develop(int no, System.Action doneCallback)
	{
		new NReq_garagedevelop_receive_develop().start(no, (res) =>
		{
			Global.param.user.SetUserDevelopList(res.user_develop);
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Dismantle completion and receipt refresh the same four user parts as their develop
	/// counterparts.
	/// </summary>
	static public void garagedismantle_complete_dismantle(int no, int mt, System.Action doneCallback)
	{
		new NReq_garagedismantle_complete_dismantle().start(no, mt, (res) =>
		{
			Global.param.user.SetUserDismantleList(res.user_dismantle);
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// user_item_type is sent alongside the long user_item_id. The reply refreshes only the
	/// dismantle list and params.
	/// </summary>
	static public void garagedismantle_exec_dismantle(int no, int user_item_type, long user_item_id, int gold, System.Action doneCallback)
	{
		new NReq_garagedismantle_exec_dismantle().start(no, user_item_type, user_item_id, gold, (res) =>
		{
			Global.param.user.SetUserDismantleList(res.user_dismantle);
			Global.param.user.SetUserParam(res.user_param);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void garagedismantle_get_dismantle(System.Action doneCallback)
	{
		new NReq_garagedismantle_get_dismantle().start((res) =>
		{
			Global.param.user.SetUserDismantleList(res.user_dismantle);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	static public void garagedismantle_receive_dismantle(int no, System.Action doneCallback)
	{
		new NReq_garagedismantle_receive_dismantle().start(no, (res) =>
		{
			Global.param.user.SetUserDismantleList(res.user_dismantle);
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankListAllData(res.user_tank);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Weapon, armor, tank base and parts ids are all sent, and the reply's four equipment fields
	/// are each fed to their setter even when only one item was enhanced.
	/// </summary>
	static public void garageenhance_enhance_equip(long user_character_weapon_id, long user_character_armor_id, long user_tank_base_id, long user_tank_parts_id, string item_json, int gold, System.Action doneCallback)
	{
		new NReq_garageenhance_enhance_equip().start(user_character_weapon_id, user_character_armor_id, user_tank_base_id, user_tank_parts_id, item_json, gold, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserCharacterWeapon(res.user_character_weapon);
			Global.param.user.SetUserCharacterArmor(res.user_character_armor);
			Global.param.user.SetUserTankBase(res.user_tank_base);
			Global.param.user.SetUserTankParts(res.user_tank_parts);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
	/// <summary>
	/// Takes the same arguments and writes the same five user parts as enhance_equip. Only the
	/// request class differs.
	/// </summary>
	static public void garageenhance_enhance_skill(long user_character_weapon_id, long user_character_armor_id, long user_tank_base_id, long user_tank_parts_id, string item_json, int gold, System.Action doneCallback)
	{
		new NReq_garageenhance_enhance_skill().start(user_character_weapon_id, user_character_armor_id, user_tank_base_id, user_tank_parts_id, item_json, gold, (res) =>
		{
			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserCharacterWeapon(res.user_character_weapon);
			Global.param.user.SetUserCharacterArmor(res.user_character_armor);
			Global.param.user.SetUserTankBase(res.user_tank_base);
			Global.param.user.SetUserTankParts(res.user_tank_parts);
			
			if(doneCallback != null){
				doneCallback();
			}
			
		});
	}
}
