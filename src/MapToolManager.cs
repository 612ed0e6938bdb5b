/*
 * Applies consumable tool items to the party entries held in MLLocalCharaData.m_data. UseItem
 * finds the item's effect in TOOL_EFFECT_TABLE and dispatches to the recovery or cure helpers.
 * Those helpers change one entry's HP, SP, skill uses or status and cap the value at the entry's
 * current maximum. HP helpers write a one-element JSON array of the character's id and state into
 * m_result_character_json, and SP helpers write the tank's into m_result_tank_json, so callers
 * read those properties right after a use. UseRecoveryItemCharacter and
 * UseRecoveryItemAllCharacter wrap UseItem for one entry or for every entry, and set m_userName
 * for display.
 */
using UnityEngine;
using System;


public static class MapToolManager {
	// テーブル定義
	public static TItemParam[] TOOL_EFFECT_TABLE =
	{
		new TItemParam( E_TOOL_EFFECT_ID.NONE				,String.Empty ),
		new TItemParam( E_TOOL_EFFECT_ID.RECOVER_HP			,"recover_hp" ),
		new TItemParam( E_TOOL_EFFECT_ID.RECOVER_HP_MAX		,"recover_hp_max" ),
		new TItemParam( E_TOOL_EFFECT_ID.REGAIN_SKILL_COUNT_MAX,"regain_skill_count_max" ),
		new TItemParam( E_TOOL_EFFECT_ID.FULL_HP_SKILL_COUNT_MAX,"full_hp_skill_count_max" ),
		new TItemParam( E_TOOL_EFFECT_ID.RESURRECT_HP_MAX	,"resurrect_hp_max" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_POISON		,"cure_poison" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_ACID			,"cure_acid" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_PARALYSIS		,"cure_paralysis" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_SLEEP			,"cure_sleep" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_CONFUSE		,"cure_confuse" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_BURN			,"cure_burn" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_FROST			,"cure_frost" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_GAS			,"cure_gas" ),
		new TItemParam( E_TOOL_EFFECT_ID.CURE_POISON_OXIDE_PARALYSIS		,"cure_poison_oxide_paralysis" ),
		new TItemParam( E_TOOL_EFFECT_ID.RECOVER_SP_PER		,"recover_sp_per" ),
		new TItemParam( E_TOOL_EFFECT_ID.RESURRECT_SP_FIX	,"resurrect_sp_fix" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_FIXDMG_NORMAL		,"atk_fixdmg_normal" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_DMG_NORMAL		,"atk_dmg_normal" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_BURN			,"atk_burn" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_DMG_NORMAL_BURN		,"atk_dmg_normal_burn" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_FROST			,"atk_frost" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_DMG_NORMAL_FROST		,"atk_dmg_normal_frost" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_DMG_SONIC		,"atk_dmg_sonic" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_DMG_AIR		,"atk_dmg_air" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_DMG_WATER		,"atk_dmg_water" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_KILL			,"atk_kill" ),
		new TItemParam( E_TOOL_EFFECT_ID.ATK_DOWN_HIT_PER		,"atk_down_hit_per" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_REGIST_FIRE		,"up_regist_fire" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_REGIST_COLD		,"up_regist_cold" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_REGIST_ELECTRIC		,"up_regist_electric" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_REGIST_LASER	,"up_regist_laser" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_REGIST_SONIC	,"up_regist_sonic" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_ESCAPE_PER		,"up_escape_per" ),
		new TItemParam( E_TOOL_EFFECT_ID.DETECT_SMALL		,"detect_small" ),
		new TItemParam( E_TOOL_EFFECT_ID.DETECT_MIDDLE		,"detect_middle" ),
		new TItemParam( E_TOOL_EFFECT_ID.DETECT_LARGE		,"detect_large" ),
		new TItemParam( E_TOOL_EFFECT_ID.INCREASE_GLOSS		,"increase_gloss" ),
		new TItemParam( E_TOOL_EFFECT_ID.RECOVER_SP			,"recover_sp" ),
		new TItemParam( E_TOOL_EFFECT_ID.RECOVER_SP_MAX		,"recover_sp_max" ),
		new TItemParam( E_TOOL_EFFECT_ID.RESURRECT_SP_MAX	,"resurrect_sp_max" ),
		new TItemParam( E_TOOL_EFFECT_ID.EXTEND_WAREHOUSE	,"extend_warehouse" ),
		new TItemParam( E_TOOL_EFFECT_ID.EXTEND_PERSONNEL	,"extend_personnel" ),
		new TItemParam( E_TOOL_EFFECT_ID.CONTINUE_BATTLE	,"continue_battle" ),
		new TItemParam( E_TOOL_EFFECT_ID.CHANGE_PROFILE		,"change_profile" ),
		new TItemParam( E_TOOL_EFFECT_ID.RESET_SKILL		,"reset_skill" ),
		new TItemParam( E_TOOL_EFFECT_ID.NEED_REINFORCE		,"need_reinforce" ),
		new TItemParam( E_TOOL_EFFECT_ID.BATOKIT_A		,"batokit_a" ),
		new TItemParam( E_TOOL_EFFECT_ID.BATOKIT_B		,"batokit_b" ),
		new TItemParam( E_TOOL_EFFECT_ID.BATOKIT_C		,"batokit_c" ),
		new TItemParam( E_TOOL_EFFECT_ID.BATOKIT		,"batokit" ),
		new TItemParam( E_TOOL_EFFECT_ID.NEED_SPECIAL_REINFORCE		,"need_special_reinforce" ),
		new TItemParam( E_TOOL_EFFECT_ID.SUCCESS_SPECIAL_REINFORCE		,"success_special_reinforce" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_SEARCH_GETITEM_PER		,"up_search_getitem_per" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_SEARCH_GETGOLD_PER		,"up_search_getgold_per" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_BATTLE_GETEXP_PER_A		,"up_battle_getexp_per_a" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_BATTLE_GETEXP_PER_B		,"up_battle_getexp_per_b" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_BATTLE_GETGOLD_PER_A		,"up_battle_getgold_per_a" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_BATTLE_GETGOLD_PER_B		,"up_battle_getgold_per_b" ),
		new TItemParam( E_TOOL_EFFECT_ID.CHANGE_OPERATOR		,"change_operator" ),
		new TItemParam( E_TOOL_EFFECT_ID.UNLOCK_DEVELOP_LINE		,"unlock_develop_line" ),
		new TItemParam( E_TOOL_EFFECT_ID.UNLOCK_DECOMPOSE_LINE		,"unlock_decompose_line" ),
		new TItemParam( E_TOOL_EFFECT_ID.UP_BATTLE_GETDROP_TIMES_A		,"up_battle_getdrop_times_a" ),
		new TItemParam( E_TOOL_EFFECT_ID.UNLOCK_DECAL		,"unlock_decal" ),
	};
	
	/// <summary>
	/// Written by the HP helpers through convert_result_character_json and cleared at the start of
	/// every UseItem, so it is null when the last effect touched no HP.
	/// </summary>
	public static string	m_result_character_json { get; set; }
	/// <summary>
	/// Same pattern for tank results, written by the SP helpers through convert_result_tank_json.
	/// </summary>
	public static string	m_result_tank_json { get; set; }
	/// <summary>
	/// Name shown for the last use: the target character or tank in UseRecoveryItemCharacter, the
	/// front character or its tank after UseRecoveryItemAllCharacter, and empty when no name was
	/// found.
	/// </summary>
	public static string	m_userName { get; private set; }
	/// <summary>
	/// _iDataIndex indexes MLLocalCharaData.m_data directly in every helper, so an out-of-range
	/// index throws.
	/// </summary>
	static public void UseItem( NR_parts_user_tool _user_tool, int _iDataIndex )
	{
		// Results from the previous use are cleared first so a caller never reads JSON left over
		// from another item.
		m_result_character_json = null;
		m_result_tank_json      = null;
		
		TItemParam info = new TItemParam();
		
		// There is no break, so if several entries share the id the last one wins; with no match
		// info keeps its default value.
		foreach ( TItemParam data in TOOL_EFFECT_TABLE )
		{
			if ( data.tool_effect_id == _user_tool.master_data.tool_effect_id )
			{
				info = data;
			}
		}
		
		switch ( info.eType )
		{
		case E_TOOL_EFFECT_ID.RECOVER_HP:
			// HP/(最大値まで回復)
			recovery_HP_MAX( _user_tool, _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.RECOVER_HP_MAX:
			// 最大HP上昇の値をHPに加算
			recovery_HP( _user_tool, _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.REGAIN_SKILL_COUNT_MAX:
			// スキル使用回数(最大値まで回復)
			recovery_SKILL_USE_MAX( _user_tool, _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.FULL_HP_SKILL_COUNT_MAX:
			// HP、スキル使用回数(最大値まで回復)
			recovery_HP_MAX( _user_tool, _iDataIndex );
			recovery_SKILL_USE_MAX( _user_tool, _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.RESURRECT_HP_MAX:
			recovery_HP_MAX( _user_tool, _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.CURE_POISON:
			cure_poison( _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.CURE_ACID:
			cure_acid( _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.CURE_PARALYSIS:
			cure_paralysis( _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.CURE_POISON_OXIDE_PARALYSIS:
			cure_poison_acid_paralysis( _iDataIndex );
			break;
		// Example: with sp_msx_cur 25 a tenth is 2.5, which the helper truncates to 2.
		case E_TOOL_EFFECT_ID.RECOVER_SP_PER:
			// SP(最大値の10分の1回復)
			recovery_SP_PERCENT( _user_tool, _iDataIndex, 0.1f );
			break;
		case E_TOOL_EFFECT_ID.RESURRECT_SP_FIX:
			// SP(1回復)
			recovery_SP_SPECIFY( _iDataIndex, 1 );
			break;
		case E_TOOL_EFFECT_ID.RECOVER_SP:
			recovery_SP( _user_tool, _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.RECOVER_SP_MAX:
			recovery_SP_MAX( _user_tool, _iDataIndex );
			break;
		case E_TOOL_EFFECT_ID.RESURRECT_SP_MAX:
			recovery_SP_MAX( _user_tool, _iDataIndex );
			break;

		// These bonus effects change nothing here and leave both result properties null, as does
		// any effect id without a case, such as the sleep or burn cures.
		case E_TOOL_EFFECT_ID.UP_BATTLE_GETEXP_PER_A:
			break;
		case E_TOOL_EFFECT_ID.UP_BATTLE_GETEXP_PER_B:
			break;
		case E_TOOL_EFFECT_ID.UP_BATTLE_GETGOLD_PER_A:
			break;
		case E_TOOL_EFFECT_ID.UP_BATTLE_GETGOLD_PER_B:
			break;
		case E_TOOL_EFFECT_ID.UP_BATTLE_GETDROP_TIMES_A:
			break;

		case E_TOOL_EFFECT_ID.INCREASE_GLOSS:
			break;
		}
	}
	
	/// <summary>
	/// Wraps one object with user_tool_id, diff_num and num in brackets, giving a JSON array string
	/// with a single element; unlike the two helpers below it stores nothing.
	/// </summary>
	static private string convert_use_tool_json( NR_parts_user_tool _user_tool, int _iUseNum, int _iRetNum )
	{
		string json = "[";
		JSONObject _obj = new JSONObject( JSONObject.Type.OBJECT );
		_obj.AddField( "user_tool_id", _user_tool.user_tool_id );
		_obj.AddField( "diff_num", _iUseNum );
		_obj.AddField( "num", _iRetNum );
		
		json += _obj.ToString();
		json += "]";
		
		return( json );
	}
	
	// キャラの状態
	static private string convert_result_character_json( long user_character_id, int state )
	{
		// Builds a one-element array of the character id and state, stores it in
		// m_result_character_json and also returns it.
		string json = "[";
		JSONObject _obj = new JSONObject( JSONObject.Type.OBJECT );
		_obj.AddField( "user_character_id", user_character_id );
		_obj.AddField( "state", state );
		
		json += _obj.ToString();
		json += "]";
		
		m_result_character_json = json;
		
		return( json );
	}
	// タンクの状態
	static private string convert_result_tank_json( long user_tank_id, int state )
	{
		// Same as the character helper but for the tank id and state, stored in
		// m_result_tank_json.
		string json = "[";
		JSONObject _obj = new JSONObject( JSONObject.Type.OBJECT );
		_obj.AddField( "user_tank_id", user_tank_id );
		_obj.AddField( "state", state );
		
		json += _obj.ToString();
		json += "]";
		
		m_result_tank_json = json;
		
		return( json );
	}
	

	static public void UseRecoveryItemAllCharacter( NR_parts_user_tool _user_tool )
	{
		// The master data's type field is cast once and decides whether names come from characters
		// or tanks.
		MLConstantEnum.ITEM_TYPE_TOOL eItemType = (MLConstantEnum.ITEM_TYPE_TOOL)_user_tool.master_data.type;
		
		// Entries are processed in list order, and the result properties are reset per entry, so
		// after the loop they describe only the last entry.
		foreach( MLLocalCharaData.CHARADATA data in MLLocalCharaData.m_data )
		{
			m_result_character_json = null;
			m_result_tank_json      = null;
			
			UseRecoveryItemCharacter( _user_tool, data, eItemType );
		}
		
		// Must come after the loop, because each per-entry call overwrites m_userName with that
		// entry's name.
		m_userName	= string.Empty;
		
		// 使用対象はチームリーダーだけに表示する
		if( eItemType == MLConstantEnum.ITEM_TYPE_TOOL.HUMAN )
		{
			NR_parts_user_character user_character = Global.param.user.GetUserCharacterData( MLLocalCharaData.front_user_character_id, false );
			
			if( null != user_character )
			{
				m_userName	= user_character.name;
			}
		}
		else if( eItemType == MLConstantEnum.ITEM_TYPE_TOOL.TANK )
		{
			// Reads the tank id from front_user_character, so that object has to be set when a
			// TANK item is used.
			NR_parts_user_tank _user_tank = Global.param.user.GetUserTankData( MLLocalCharaData.front_user_character.user_tank_id, false );
			
			if( null != _user_tank )
			{
				m_userName	= _user_tank.name;
			}
		}
	}
	
	/// <summary>
	/// Only HUMAN and TANK item types reach UseItem; for any other type nothing is applied and
	/// m_userName stays empty. A lookup that returns null also leaves the name empty, but the item
	/// is still applied.
	/// </summary>
	static public void UseRecoveryItemCharacter( NR_parts_user_tool _user_tool, MLLocalCharaData.CHARADATA data, MLConstantEnum.ITEM_TYPE_TOOL eItemType )
	{
		m_result_character_json = null;
		m_result_tank_json      = null;
		
		m_userName	= string.Empty;
		
		switch ( eItemType )
		{
		case MLConstantEnum.ITEM_TYPE_TOOL.HUMAN:
			NR_parts_user_character user_character = Global.param.user.GetUserCharacterData( data.user_character_id, false );
			
			if( null != user_character )
			{
				m_userName	= user_character.name;
			}
			UseItem( _user_tool, data.index );
			break;
		case MLConstantEnum.ITEM_TYPE_TOOL.TANK:
			NR_parts_user_tank _user_tank = Global.param.user.GetUserTankData( data.user_tank_id, false );
			
			if( null != _user_tank )
			{
				m_userName	= _user_tank.name;
			}
			UseItem( _user_tool, data.index );
			break;
		}
		
		string toolName	= _user_tool.master_data.name;
	}
	
	/// <summary>
	/// Adds the integer in master_data.val to hp and caps it at hp_max_cur. An unparsable val makes
	/// TryParse yield 0, so hp is unchanged. Only the upper bound is enforced. Example: hp 30, val
	/// "50", hp_max_cur 60 gives 80, capped to 60.
	/// </summary>
	static public void recovery_HP( NR_parts_user_tool _user_tool, int _iIndex )
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];
		int nBeforeHP	= 0;
		int nData		= 0;
		int.TryParse(_user_tool.master_data.val, out nData);
		nBeforeHP	 = data.hp;
		data.hp		 += nData;
		
		if( data.hp > data.hp_max_cur )
		{
			data.hp	= data.hp_max_cur;
			nData	= data.hp - nBeforeHP;
		}
		// キャラの状態
		convert_result_character_json( data.user_character_id, data.chara_state );
	}

	/// <summary>
	/// Adds hp_max_cur itself, so for any hp of zero or more the cap brings hp to exactly
	/// hp_max_cur. Example: hp 12 and max 60 give 72, capped to 60.
	/// </summary>
	static public void recovery_HP_MAX( NR_parts_user_tool _user_tool, int _iIndex )
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];
		int nBeforeHP	= 0;
		int nData		= data.hp_max_cur;
		nBeforeHP	 = data.hp;
		data.hp		 += nData;
		
		if( data.hp > data.hp_max_cur )
		{
			data.hp	= data.hp_max_cur;
			nData	= data.hp - nBeforeHP;
		}
		
		// キャラの状態
		convert_result_character_json( data.user_character_id, data.chara_state );
	}
	
	/// <summary>
	/// The fixed SP gain is read from master_data.val; an unparsable value adds 0.
	/// </summary>
	static public void recovery_SP(NR_parts_user_tool _user_tool, int _iIndex)
	{
		int nData = 0;
		int.TryParse(_user_tool.master_data.val, out nData);
		
		recovery_SP_SPECIFY(_iIndex, nData);	// 固定値
	}
	
	/// <summary>
	/// Adds _diff_sp and caps at sp_msx_cur; only the upper bound is enforced, so a negative amount
	/// lowers sp with no floor. The result records the tank's id and tank_state, not the
	/// character's.
	/// </summary>
	static public void recovery_SP_SPECIFY( int _iIndex, int _diff_sp )
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];
		int nBeforeSP	= 0;
		nBeforeSP    = data.sp;
		data.sp		+= _diff_sp;

		if( data.sp > data.sp_msx_cur )
		{
			data.sp		= data.sp_msx_cur;
			_diff_sp	= data.sp - nBeforeSP;
		}

		// タンクの状態
		convert_result_tank_json( data.user_tank_id, data.tank_state );
	}

	/// <summary>
	/// The gain is sp_msx_cur times _fPercent, cut toward zero by the int cast, so small maxima can
	/// give nothing: max 9 at 0.1 is 0.9, which becomes 0.
	/// </summary>
	static public void recovery_SP_PERCENT( NR_parts_user_tool _user_tool, int _iIndex, float _fPercent )
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];

		int nBeforeSP	= 0;
		float temp		= data.sp_msx_cur * _fPercent;
		int nData		= (int)temp;
		nBeforeSP	 = data.sp;
		data.sp		+= nData;

		if ( data.sp > data.sp_msx_cur )
		{
			data.sp 	= data.sp_msx_cur;
			nData		= data.sp - nBeforeSP;
		}
		
		// タンクの状態
		convert_result_tank_json( data.user_tank_id, data.tank_state );
	}
	
	/// <summary>
	/// Works like recovery_HP_MAX for SP: adding the full maximum and then capping fills sp to
	/// sp_msx_cur whenever sp is zero or more.
	/// </summary>
	static public void recovery_SP_MAX( NR_parts_user_tool _user_tool, int _iIndex )
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];

		int nBeforeSP	= 0;
		int nData		= data.sp_msx_cur;
		nBeforeSP    = data.sp;
		data.sp		+= nData;

		if( data.sp > data.sp_msx_cur )
		{
			data.sp		= data.sp_msx_cur;
			nData		= data.sp - nBeforeSP;
		}

		// タンクの状態
		convert_result_tank_json( data.user_tank_id, data.tank_state );
	}

	/// <summary>
	/// Clears the continuous status only when it is exactly POISON; any other status stays.
	/// </summary>
	static public void cure_poison( int _iIndex )
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];

		if ( data.chara_status_continuous == MLConstantEnum.STATUS_ABNORMAL.POISON )
		{
			data.chara_status_continuous = MLConstantEnum.STATUS_ABNORMAL.NONE;
		}
	}
	
	/// <summary>
	/// Clears only ACID, leaving every other status as it is.
	/// </summary>
	static public void cure_acid( int _iIndex )
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];
		
		if ( data.chara_status_continuous == MLConstantEnum.STATUS_ABNORMAL.ACID )
		{
			data.chara_status_continuous = MLConstantEnum.STATUS_ABNORMAL.NONE;
		}
	}
	
	/// <summary>
	/// Clears only PARALYSIS, leaving every other status as it is.
	/// </summary>
	static public void cure_paralysis(int _iIndex)
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];
		
		if ( data.chara_status_continuous == MLConstantEnum.STATUS_ABNORMAL.PARALYSIS)
		{
			data.chara_status_continuous = MLConstantEnum.STATUS_ABNORMAL.NONE;
		}
	}
	
	/// <summary>
	/// Each cure leaves the field alone unless it matches, so the three calls together clear the
	/// status if it is poison, acid or paralysis and change nothing otherwise.
	/// </summary>
	static public void cure_poison_acid_paralysis(int _iIndex )
	{
		cure_poison(_iIndex);
		cure_acid(_iIndex);
		cure_paralysis(_iIndex);
	}

	/// <summary>
	/// Rebuilds skillrest_list: for every skill this character owns, the remaining uses are set to
	/// that skill's maximum at its current level.
	/// </summary>
	static public void recovery_SKILL_USE_MAX(NR_parts_user_tool _user_tool, int _iIndex)
	{
		MLLocalCharaData.CHARADATA data = MLLocalCharaData.m_data[ _iIndex ];
		// Cleared first so that only skills found in the character's current skill list get an
		// entry.
		data.skillrest_list.Clear();
		
		DictionaryUtil.Foreach<long, NR_parts_user_character_skill>(Global.param.user.user_character_skill_list,
			p => {
				if (p.Value.user_character_id != data.user_character_id)
					return;

				string skill_id = p.Value.skill_id;
				int skill_level = p.Value.skill_level;
				int use_max = 0;
				// Scans every detail row of the skill and keeps use_max from the last visited row
				// whose level is not above skill_level; if no row qualifies, the count stays 0.
				// Example: rows at levels 1 and 3 with skill_level 2 give the level-1 value.
				DictionaryUtil.Foreach<string, NR_parts_mst_skill_detail>(Global.param.master.mst_skill_detail_list,
					k => {
						if (k.Value.skill_id != skill_id)
							return;
						if (k.Value.level <= skill_level)
							use_max = k.Value.use_max;
					} );

				data.skillrest_list.Add( p.Value.user_character_skill_id, use_max );
			} );
	}
}
