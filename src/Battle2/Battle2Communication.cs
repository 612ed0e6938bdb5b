/*
 * Sends the battle start and battle end requests and reports their outcome through static flags
 * that callers poll. BATTLESTART clears BATTLESTART_bOk and sends the map id plus one id chosen by
 * the recorded scene. Its callback fills Battle2Info.comData (enemies and battle token) and
 * Battle2DB.encount_id, then sets the flag. BATTLEEND gathers totals and JSON results from
 * AIFightQuery and sends them with the token saved by BATTLESTART. Its callback stores the
 * returned user data, keeps the response in BATTLEEND_RES, sets BATTLEEND_bOk and deletes the
 * restore file.
 */
using UnityEngine;
using System;


namespace Battle2
{
	[Serializable]
	public class COMDATA
	{
		/// <summary>
		/// Battle token taken from the start response and sent back with the end request, which
		/// ties the two calls to the same battle.
		/// </summary>
		public string token;
		public NR_parts_encount_enemy[]	encount_enemies;
		/// <summary>
		/// Sent as it is in the end request; nothing in these methods changes it.
		/// </summary>
		public int critical_num;

		public string encount_pattern_id
		{
			get
			{
				// Returns null when the array is missing or empty; otherwise it returns the
				// pattern id of the first enemy only.
				return encount_enemies == null || encount_enemies.Length <= 0 ? null : encount_enemies[ 0 ].encount_pattern_id;
			}
		}
                                
	}

	public class Com
	{
		//==========================================
		// public
		//==========================================
		public	static	bool	BATTLESTART_bOk;
		public	static	bool	BATTLEEND_bOk;

		/// <summary>
		/// Last end-battle response. It is assigned in the callback just before BATTLEEND_bOk
		/// becomes true, so it is valid once a poller sees that flag.
		/// </summary>
		public	static	NReq_battle_end_battle.ResponseData		BATTLEEND_RES;
		
		public static void	BATTLESTART()
		{
			// Cleared before sending so a poller does not see a true value left over from an
			// earlier battle.
			BATTLESTART_bOk = false;

			string	dungeon_id_ = null;
			string	town_id_ = null;
			string	parts_id_ = null;
			string	encount_id_ = null;
			int	try_ = 0;
			// Exactly one of the dungeon, town or encount ids is filled, depending on the recorded
			// scene; the others stay null.
			switch( MLResumeControl.GetRecordScene(-1) )
			{
			case MLResumeControl.RECORDSCENE.DUNGEON	:
				dungeon_id_ = Battle2DB.dungeon_detail_id;
				break;
			case MLResumeControl.RECORDSCENE.MAP	:
				town_id_ = Battle2DB.area_id.ToString();
				break;
			default	:
				encount_id_ = Battle2Info.m_encount_id;
				break;
			}
			if( TQ_MainControl.Battle_TQ3_First )
			{
				try_ = 1;
			}
			// Checked after the first flag, so when both flags are set the value sent is 2.
			if( TQ_MainControl.Battle_TQ3_Second )
			{
				try_ = 2;
			}
			var	calldata = new NReq_battle_start_battle();
			calldata.start( Battle2DB.map_id , dungeon_id_ , town_id_ , parts_id_ , try_ ,	encount_id_ , Battle2PreLoad.token , (NReq_battle_start_battle.ResponseData res)=>
			               {
				Global.param.master.SetMstWantedList( res.wanted );

				Battle2Info.comData.encount_enemies = res.encount_enemy;
				Battle2Info.comData.token = res.battle_token;
				Battle2DB.encount_id = res.encount_id;
					// Raised last, after comData and encount_id are written, so readers that poll
					// the flag see complete data.
					BATTLESTART_bOk = true;
			} );
		}
		public	static	void	BATTLEEND()
		{
			BATTLEEND_bOk = false;

				//===============================================
				//AIualueCreateからもってくる
			int gold_ = AIFightQuery.RESULT_GetTotalGold();
			int exp_ = AIFightQuery.RESULT_GetTotalExp();
			AIFightQuery.RESULT_GetTotalDrop();
			string	json_enemy = AIFightQuery.RESULT_GetJSON_ENEMY();
			string	json_chara = AIFightQuery.RESULT_GetJSON_CHARA();
			string	json_tank = AIFightQuery.RESULT_GetJSON_TANK();
			string	json_tankshell = AIFightQuery.RESULT_GetJSON_TANKSHELL();
			string	json_tankparts = AIFightQuery.RESULT_GetJSON_TANKPARTS();
			string	json_tool = AIFightQuery.RESULT_GetJSON_TOOL();
			string	json_tankother = AIFightQuery.RESULT_GetJSON_TANKOTHER();

				//===============================================
				//勝敗を決める
			int winner = 2;
			if( Battle2Info.roundData.playerRunAway )
			{
				winner = 2;
			}else
			if( Battle2Info.roundData.winlosing == Battle2AI.WINLOSE.WIN )
			{
				winner = 1;
			}

			var calldata = new NReq_battle_end_battle();
			// Uses the token stored by the BATTLESTART callback.
			calldata.start( Battle2Info.comData.token , winner , gold_ , exp_ , Battle2Info.comData.critical_num , json_enemy ,
			           json_chara , json_tank , json_tankshell ,
		               json_tankparts , json_tool , json_tankother ,
			               (NReq_battle_end_battle.ResponseData res)=>
			{
				Global.param.user.SetUserParam( res.user_param );
				Global.param.user.SetUserTeamList( res.user_team , true );

				Global.param.user.SetUserCharacterParamList( res.user_character_param , true );
				Global.param.user.SetUserCharacterWeaponList( res.user_character_weapon , true );
				Global.param.user.SetUserCharacterArmorList( res.user_character_armor , true );
				Global.param.user.SetUserToolList( res.user_tool , true );

				Global.param.user.SetUserTankList( res.user_tank , true );
				Global.param.user.SetUserTankBaseList( res.user_tank_base , true );
				Global.param.user.SetUserTankPartsList( res.user_tank_parts , true );
				Global.param.user.SetUserTankOtherList( res.user_tank_other , true );
				Global.param.user.SetUserTankShellList( res.user_tank_shell , true );

				Global.param.user.SetUserGetItemList( res.user_get_item );

				BATTLEEND_RES = res;
				BATTLEEND_bOk = true;

				// The restore file is removed only after the response has arrived and the local
				// user data has been replaced.
				Battle2Restore.DeleteRestoreFile();
			} );
		}
		
		//==========================================
		// internal
		//==========================================

	}
}
