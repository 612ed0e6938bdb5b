/*
 * Static battle helpers gather the shared constants and enums, lookups into the global master and
 * user tables, the combat formulas and message template substitution in one place. Each lookup
 * reads Global.param, so master and user data must be loaded before any of them is called. On a
 * missing key a lookup fires AppUtility.Assert and returns null or a default. Weapon-type helpers
 * split model names on underscores and index fixed segments, so model names must keep that layout.
 * The formulas are pure functions of their arguments, except GetAttackCount, which draws from
 * UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
// 戦闘で使う定義
public class BattleDef
{
	// バトルで使う定数
	public const int NON_UNIQUE_ID = -1000;
	public const int PLAYER_GROUP_ID = 1;
	public const int PLAYER_NO_OFFSET = 100;
	public const int ENEMY_GROUP_ID_OFFSET = 10;
	/// <summary>
	/// Works out to 10 * 100 + 1 = 1001.
	/// </summary>
	public const int ENEMY_UNIQUE_ID_OFFSET = ENEMY_GROUP_ID_OFFSET * 100 + 1;

	public const int	INFINITE_TURN				= 99999;
	public const int	ATTRIBUTE_NUM				= 8;
	public const int	ABNORMAL_TYPE_NUM			= 8;
	public const int	MONSTER_TYPE_NUM			= 6;
	public const int	MONSTER_PLACE_NUM			= 3;
	public const int	TANK_WEAPON_KIND_MAX		= 3;
	public const int	ATTACK_CUTIN_RATE			= 10;
	public const int	SKILL_CUTIN_RATE			= 20;
	public const int	SPEED_MAX					= 99999;
	public const int	PARAM_MAX					= 999999;
	public const int DIRECT_DEAD_DAMAGE				= 999999;
	public const int AVATAR_WP_UNIQUE_ID_W =  -141;
	public const int	DEFAULT_PARAM_COEFFICIENT_VALUE	= 0;
	public const float	DEFAULT_PARAM_COEFFICIENT_RATE	= 1f;
	public const int	TEAM_MEMBER_MAX				= 4;
	public const int	ENEMY_MAX					= 6;
	/// <summary>
	/// The sort orders rise in this order: enemy shadow, player shadow, enemy, attack effect,
	/// player, status effect, weather. Used as Unity sorting orders, each later entry draws over
	/// the earlier ones, so a new layer must fit between the right pair.
	/// </summary>
	public const int	RENDER_SORT_ORDER_ENEMY_SHADOW		= 8200;
	public const int	RENDER_SORT_ORDER_PLAYER_SHADOW		= 8210;
	public const int	RENDER_SORT_ORDER_ENEMY				= 8300;
	public const int	RENDER_SORT_ORDER_ATTACK_EFFECT		= 8400;
	public const int	RENDER_SORT_ORDER_PLAYER			= 8500;
	public const int	RENDER_SORT_ORDER_STATUS_EFFECT		= 8600;
	public const int	RENDER_SORT_ORDER_WEATHER_PARTICLE	= 9000;

	public const string		EFFECT_PATH 			= "Data/Swf/06_battle/parts/";
	public const string		HIT_EFFECT_PATH 		= "Data/Swf/06_battle/parts/";
	public const string		FX_EFFECT_PATH			= "Effects/06_battle/";
	public const string		FX_HIT_EFFECT_PATH	= "Effects/06_battle/";
	public const float		HIT_EFFECT_BASE_SCALE		= 0.06f;

	/// <summary>
	/// Numbered actions run contiguously from 0 to 28, NONE is -1, and the tool and skill actions
	/// sit apart at 1000 and 1001.
	/// </summary>
	public	enum	BATTLE_ACTION_TYPE
	{
		ACT_TYPE_NONE			= -1,
		ACT_TYPE_0000			= 0,
		ACT_TYPE_0001			= 1,
		ACT_TYPE_0002			= 2,
		ACT_TYPE_0003			= 3,
		ACT_TYPE_0004			= 4,
		ACT_TYPE_0005			= 5,
		ACT_TYPE_0006			= 6,
		ACT_TYPE_0007			= 7,
		ACT_TYPE_0008			= 8,
		ACT_TYPE_0009			= 9,
		ACT_TYPE_0010			= 10,
		ACT_TYPE_0011			= 11,
		ACT_TYPE_0012			= 12,
		ACT_TYPE_0013			= 13,
		ACT_TYPE_0014			= 14,
		ACT_TYPE_0015			= 15,
		ACT_TYPE_0016			= 16,
		ACT_TYPE_0017			= 17,
		ACT_TYPE_0018			= 18,
		ACT_TYPE_0019			= 19,
		ACT_TYPE_0020			= 20,
		ACT_TYPE_0021			= 21,
		ACT_TYPE_0022			= 22,
		ACT_TYPE_0023			= 23,
		ACT_TYPE_0024			= 24,
		ACT_TYPE_0025			= 25,
		ACT_TYPE_0026			= 26,
		ACT_TYPE_0027			= 27,
		ACT_TYPE_0028			= 28,
		ACT_TYPE_USETOOL		= 1000,
		ACT_TYPE_USESKILL		= 1001,
	};
	
	/// <summary>
	/// Values are implicit, so ATTACK is 0 through RUN at 4; inserting a member shifts every later
	/// value.
	/// </summary>
	public enum COMMAND : int
	{
		ATTACK = 0,
		GUARD,
		SKILL,
		ITEM,
		RUN,
	}

	public enum MONSTER_RELATIVE_LV : int
	{
		NORMAL = 0,
		HARD,
		VERY_HARD,
		DEADLY,
	}

	/// <summary>
	/// Returns the character at index 9, so the name must have at least ten characters or the
	/// indexer throws.
	/// </summary>
	public static char _getHitEffectType( string i_eff_name )
	{
		return i_eff_name[ 9 ];
	}
	
	/// <summary>
	/// Statuses with no case return an empty string. bTank changes the result only for ACID and
	/// FLAME, and SLEEP and CONFUSE share one effect name.
	/// </summary>
	public static string _getStatusEffectName(MLConstantEnum.STATUS_ABNORMAL i_status, bool bTank)
	{
		string eff_name = string.Empty;
		switch (i_status)
		{
			case MLConstantEnum.STATUS_ABNORMAL.POISON:
				eff_name = "s_mc_bs03_human";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.ACID:
				eff_name = (!bTank) ? "s_mc_bs04_human" : "s_mc_bs09_tank";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.PARALYSIS:
				eff_name = "s_mc_bs05_human";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.SLEEP:
				eff_name = "s_mc_bs07_human";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.CONFUSE:
				eff_name = "s_mc_bs07_human";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.FLAME:
				eff_name = (!bTank) ? "s_mc_bs09_human" : "s_mc_bs09_tank";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD:
				eff_name = "s_mc_bs10";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP:
				eff_name = "s_mc_bs11";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS:
				eff_name = "s_mc_bs12";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON:
				eff_name = "s_mc_bs13";
				break;
			case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE:
				eff_name = "s_mc_bs14";
				break;
		}
		return eff_name;
	}
	// =========================================
	//			custom function
	// =========================================
	public static MLConstantEnum.ENEMY_SIZE GetEnemySizeEnumByString(string i_str)
	{
		// ToUpper makes the match case-insensitive, so "m" gives M. A null argument throws before
		// the switch is reached.
		string tmp_str = i_str.ToString().ToUpper();
		switch (tmp_str) {
		case "S": return MLConstantEnum.ENEMY_SIZE.S;
		case "M": return MLConstantEnum.ENEMY_SIZE.M;
		case "L": return MLConstantEnum.ENEMY_SIZE.L;
		case "H": return MLConstantEnum.ENEMY_SIZE.H;
		}
		// Unknown codes reach the assert; if it returns, the caller silently gets S.
		AppUtility.Assert(false, "ENEMY_SIZEの定義がない[" + i_str + "]", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return MLConstantEnum.ENEMY_SIZE.S;
	}
	public static MLConstantEnum.ENEMY_PLACE GetEnemyPlaceEnumByString(string i_str)
	{
		string tmp_str = i_str.ToString().ToUpper();
		switch (tmp_str) {
		case "GR": return MLConstantEnum.ENEMY_PLACE.GR;
		case "SK": return MLConstantEnum.ENEMY_PLACE.SK;
		case "UN": return MLConstantEnum.ENEMY_PLACE.UN;
		}
		// Unknown codes fall back to GR in the same way.
		AppUtility.Assert(false, "ENEMY_PLACEの定義がない[" + i_str + "]", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return MLConstantEnum.ENEMY_PLACE.GR;
	}

	/// <summary>
	/// Member names are used as master-table keys in getBadStatusTypeByBadStatusData, so renaming a
	/// member changes the key it looks up.
	/// </summary>
	public enum STATUS_ABNORMAL_ID : int
	{
		bdst_none = -1,
		bdst_0000 = 0,
		bdst_0001 = 1,
		bdst_0002 = 2,
		bdst_0003 = 3,
		bdst_0004 = 4,
		bdst_0005 = 5,
		bdst_0006 = 6,
		bdst_0007 = 7,
		bdst_0008 = 8,
		bdst_0009 = 9,
		bdst_0010 = 10,
		bdst_0011 = 11,
		bdst_0012 = 12,
		bdst_0013 = 13,
		bdst_0014 = 14,
	}

	public static MLConstantEnum.STATUS_ABNORMAL getBadStatusTypeByBadStatusData(STATUS_ABNORMAL_ID i_status_id)
	{
		// The key is the enum member's name from ToString(), for example "bdst_0003". The stored
		// type is then cast straight to STATUS_ABNORMAL.
		return (MLConstantEnum.STATUS_ABNORMAL) Global.param.master.mst_battle_abnormal_list[i_status_id.ToString()].type;
	}

	public static NR_parts_user_character GetUserCharacterData(long i_id)
	{
		// Every getter down to GetBattleCond follows one pattern. TryGetValue leaves ret_data null
		// on a miss, the assert then fires, and null is returned, so callers must handle null.
		NR_parts_user_character ret_data = null;

		if (Global.param.user.user_character_list.TryGetValue(i_id, out ret_data))
		{
			return ret_data;
		}

		AppUtility.Assert(ret_data != null, "id[" + i_id + "]のユーザー人間データがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}
	

	public static NR_parts_user_character_weapon GetUserHumanWeaponData(long i_id)
	{
		NR_parts_user_character_weapon ret_data = null;

		if (Global.param.user.user_character_weapon_list.TryGetValue(i_id, out ret_data))
		{
			return ret_data;
		}

		AppUtility.Assert(ret_data != null, "id[" + i_id + "]のユーザー人間武器データがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}
	

	public static NR_parts_mst_character_weapon GetHumanWeaponMasterData(string i_id)
	{
		NR_parts_mst_character_weapon ret_data = null;

		if (Global.param.master.mst_character_weapon_list.TryGetValue(i_id, out ret_data))
		{
			return ret_data;
		}

		AppUtility.Assert(ret_data != null, "id[" + i_id + "]の人間武器データがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}


	public static NR_parts_user_tank_parts GetUserTankWeaponData(long i_id)
	{
		NR_parts_user_tank_parts ret_data = null;

		if (Global.param.user.user_tank_parts_list.TryGetValue(i_id, out ret_data))
		{
			return ret_data;
		}

		AppUtility.Assert(ret_data != null, "id[" + i_id + "]のユーザー人間武器データがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}


	public static NR_parts_mst_tank_parts GetTankWeaponMasterData(string i_id)
	{
		NR_parts_mst_tank_parts ret_data = null;

		if (Global.param.master.mst_tank_parts_list.TryGetValue(i_id, out ret_data))
		{
			return ret_data;
		}

		AppUtility.Assert(ret_data != null, "id[" + i_id + "]の人間武器データがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}

	public static string	GetHumanWeaponTypeStrByMaster( string i_id )
	{
		NR_parts_mst_character_weapon	mcw_data = GetHumanWeaponMasterData( i_id );

		// Takes the second underscore-separated segment of the master's model name, for example
		// "x_sw01_y" gives "sw01". The id must exist and the model must contain at least one
		// underscore.
		string[] mdl_arr = mcw_data.model.Split( '_' );

		return mdl_arr[ 1 ];
	}
	public static SysDef.AVATAR_WEAPON_TYPE	GetHumanWeaponTypeByMaster( string i_id )
	{
		string		awt = GetHumanWeaponTypeStrByMaster( i_id );

		// The first two characters of that segment, uppercased ("SW" in the example), select the
		// avatar weapon type.
		return SysDef.Get_AVATAR_WEAPON_TYPE( awt.Substring( 0 , 2 ).ToUpper() );
	}

	public static SysDef.AVATAR_WEAPON_TYPE GetHumanWeaponTypeStrByModel( string i_model )
	{
		// Only an empty string maps to XX; a null model would reach Split and throw.
		if( i_model == string.Empty )
		{
			return SysDef.AVATAR_WEAPON_TYPE.XX;
		}

		string[] mdl_arr = i_model.Split( '_' );

		return SysDef.Get_AVATAR_WEAPON_TYPE( mdl_arr[ 1 ].Substring( 0 , 2 ).ToUpper() );
	}
	public static string GetHumanWeaponStrByModel( string i_model )
	{
		if( i_model == string.Empty )
		{
			return SysDef.AVATAR_WEAPON_TYPE.XX.ToString();
		}

		string[] mdl_arr = i_model.Split( '_' );

		// Joins segments 1 and 2 with no separator, so "x_sw01_b" gives "sw01b". The model needs
		// at least two underscores.
		return mdl_arr[ 1 ] + mdl_arr[ 2 ];
	}

	public static NR_parts_mst_enemy GetMonsterData(string i_monster_cd)
	{
		NR_parts_mst_enemy ret_data;
		if (Global.param.master.mst_enemy_list.TryGetValue(i_monster_cd, out ret_data))
		{
			return ret_data;
		}
		AppUtility.Assert(false, "[" + i_monster_cd + "]のマスターデータがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}

	public static MLConstantEnum.ENEMY_SIZE GetMonsterSize(string i_monster_cd)
	{
		NR_parts_mst_enemy enemy_data = GetMonsterData(i_monster_cd);
		// The master stores size and place as ints that are cast straight to the enums, so stored
		// numbers must match the enum values.
		return (MLConstantEnum.ENEMY_SIZE) enemy_data.size;
	}
	public static MLConstantEnum.ENEMY_PLACE GetMonsterPlace(string i_monster_cd)
	{
		NR_parts_mst_enemy enemy_data = GetMonsterData(i_monster_cd);
		return (MLConstantEnum.ENEMY_PLACE) enemy_data.place;
	}

	public static NR_parts_mst_battle_action GetBattleActionData(string i_battle_action_cd)
	{
		NR_parts_mst_battle_action ret_data;
		if (Global.param.master.mst_battle_action_list.TryGetValue(i_battle_action_cd, out ret_data))
		{
			return ret_data;
		}
		AppUtility.Assert(false, "[" + i_battle_action_cd + "]のマスターデータがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}


	public static NR_parts_mst_battle_condition GetBattleCond(string i_battle_cond_cd)
	{
		NR_parts_mst_battle_condition ret_data;
		if (Global.param.master.mst_battle_condition_list.TryGetValue(i_battle_cond_cd, out ret_data))
		{
			return ret_data;
		}
		AppUtility.Assert(false, "[" + i_battle_cond_cd + "]のマスターデータがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return null;
	}

	public static NR_parts_mst_tank_parts GetTankPartsDataNameByName( string i_name )
	{
		// Linear scan that compares trimmed names. The first match in enumeration order wins, and
		// unlike the keyed getters a miss returns null without asserting.
		foreach( var mtank_kv in Global.param.master.mst_tank_parts_list )
		{
			if( mtank_kv.Value.name.Trim() == i_name.Trim() )
			{
				return mtank_kv.Value;
			}
		}

		return null;
	}

	public static float GetHitRate(int hit_atk , int avd_tar )
	{
		// Clamping both stats to at least 1 keeps the denominator positive.
		if( hit_atk <= 0 ) hit_atk = 1;
		if( avd_tar <= 0 ) avd_tar = 1;
		// Computes hit² / (hit² + avd² / 2) * 100. With equal stats of 10 that is 100 / 150 * 100,
		// about 66.7. As avd drops toward 1 the rate approaches 100.
		return ( hit_atk * hit_atk ) / ((hit_atk * hit_atk) + (avd_tar * avd_tar / 2f)) * 100f;
	}

	public static int GetPlayerCriticalRate(int i_combat,int i_lucky,int i_wp_critical,int i_perception)
	{
		if( i_perception <= 0 ) i_perception = 1;
		// Adds combat, luck and weapon critical, then divides by perception clamped to at least 1.
		// For example, (30 + 20 + 10) / 12 = 5.
		return MathUtil.Round( (i_combat + i_lucky + i_wp_critical) / (float)i_perception );
	}

	public static int GetRegistRate(int i_hp, int i_lucky, int i_offense, int i_abnr_regist, float i_abnr_regist_plus)
	{
		float a = i_hp + i_lucky;
		float b = i_hp + i_lucky + i_offense * 0.1f;
		if (b <= 0)
		{
			b = 1;
		}

		// a / b shrinks as offense grows. With hp 100, luck 0 and offense 100, b is 110 and 1 −
		// 90.9 = −89.9. Adding (100 + resist) * plus with resist 0 and plus 1 gives about 10.09
		// before MathUtil.Round. With zero offense, a equals b and the base part is −99.
		return MathUtil.Round( 1f - (a / b * 100f) + (	(PLAYER_NO_OFFSET +	i_abnr_regist ) * i_abnr_regist_plus ) );
	}

	public static float GetDamageValue(float atk, float def, float special, float i_add_atkdmg, float i_mul_dmg_rate )
	{
		if (atk <= 0)
		{
			atk = 1;
		}
		if (def <= 0)
		{
			def = 1;
		}

		float div_mod = 10;
		float dmg_atk = 0;
		// The ratio (atk + def/10) / (def + atk/10) favours the stronger side and is then scaled
		// by atk/10. At atk 100 and def 100 the ratio is 1, giving 10 × special. At atk 200 and
		// def 100 it is 1.75 × 20 = 35 × special.
		dmg_atk = (atk + def / div_mod) / (def + atk / div_mod) * (atk / 10f) * special;

		// The flat bonus is added before the rate multiplies the whole sum, and any negative
		// result is clamped to 0.
		dmg_atk = ( dmg_atk + i_add_atkdmg ) * i_mul_dmg_rate;

		if (dmg_atk <= 0)
		{
			dmg_atk = 0;
		}
		return dmg_atk;
	}

	public static float GetFixDamageValue(float atk, float special, float i_add_atkdmg, float i_mul_dmg_rate)
	{
		// Evaluates as (atk × special) + (add × rate). For atk 50, special 2, add 10 and rate 1.5
		// the result is 100 + 15 = 115, and defence plays no part.
		float dmg_atk = atk * special + i_add_atkdmg * i_mul_dmg_rate;
		if (dmg_atk <= 0)
		{
			dmg_atk = 0;
		}
		return dmg_atk;
	}

	public static float GetSpecialRateAttr(int attacker_val, int tar_val, bool bCalc)
	{
		if( !bCalc ) return 1f;

		if( attacker_val == 0 && tar_val == 0 ) return 1;

		// Both values are offset by 100, so attacker 50 against target 0 gives 150 / 100 = 1.5.
		// The both-zero shortcut gives the same 1 the formula would.
		return (attacker_val + PLAYER_NO_OFFSET )  / (float) (tar_val + PLAYER_NO_OFFSET);
	}

	public static float GetSpecialRateMonsterKind(MLConstantEnum.MONSTER_TYPE mkind, MLConstantEnum.MONSTER_TYPE chk_mkind, int val )
	{
		if( mkind == chk_mkind )
		{
			// val is a percentage bonus: 30 gives 1.3 when the monster type matches, otherwise a
			// neutral 1.
			return 1f + ( val / 100f );
		}
		return 1.0f;
	}

	public static int GetSpecialIntRateMonsterKind(MLConstantEnum.MONSTER_TYPE mkind, MLConstantEnum.MONSTER_TYPE chk_mkind, int val)
	{
		if( mkind == chk_mkind )
		{
			return val;
		}
		return 0;
	}

		
	public static int GetSpecialRateAttrInt(int attacker_val, int tar_val, bool bCalc)
	{
		if( !bCalc )	return 0;

		if( attacker_val == 0 && tar_val == 0 ) return 0;

		// The raw difference is the additive counterpart of GetSpecialRateAttr and returns 0 when
		// disabled.
		return (attacker_val - tar_val);
	}

	public static string GetActionMessage(string i_message,string i_attacker_name,string i_enemy_name=null, string i_item_name=null, string i_skill_name=null)
	{
		// [name] is always replaced, and string.Replace with a null name removes the token. The
		// other placeholders stay literal when their argument is null.
		string convert_str = i_message.Replace("[name]", i_attacker_name );

		if( i_enemy_name != null )
		{
			convert_str = convert_str.Replace("[target]", i_enemy_name);
		}

		if( i_item_name != null )
		{
			convert_str = convert_str.Replace("[item]", i_item_name );
		}

		if( i_skill_name != null )
		{
			convert_str = convert_str.Replace("[skill]", i_skill_name );
		}

		return convert_str;
	}
	public static string GetUseToolMessage(string i_message,string i_actor_name,string i_target_name=null, string i_item_name=null)
	{
		// Substitution runs in the order item, name, target. A substituted value that itself
		// contains a later token, such as an item name holding "[target]", would be replaced too.
		string convert_str = i_message;

		if( i_item_name != null )
		{
			convert_str = convert_str.Replace("[item]", i_item_name );
		}

		if( i_actor_name != null )
		{
			convert_str = convert_str.Replace("[name]", i_actor_name );
		}
		
		if( i_target_name != null )
		{
			convert_str = convert_str.Replace("[target]", i_target_name );
		}

		return convert_str;
	}
	public static string GetUseSkillMessage(string i_message,string i_name, string i_target_name = null, string i_skill_name = null)
	{
		string convert_str = i_message.Replace("[name]",i_name);

		if( i_skill_name != null )
		{
			convert_str = convert_str.Replace("[skill]",i_skill_name);
		}
		
		if( i_target_name != null )
		{
			convert_str = convert_str.Replace("[target]", i_target_name );
		}

		return convert_str;
	}

	public static int GetAttackCount( int i_attack_count_min , int i_attack_count_max )
	{
		// Unity's integer Random.Range excludes its maximum, so the +1 makes the max inclusive.
		// For example, min 1 and max 3 yield 1, 2 or 3.
		return UnityEngine.Random.Range(i_attack_count_min , i_attack_count_max + 1 );
	}

	public static bool CheckWantedBattleByEncoundId( string i_encount_id )
	{
		// Returns true at the first enemy of kind WANTED; an encounter with no details returns
		// false.
		List<NR_parts_mst_encount_detail> emd = Global.param.master.GetMstEncountDetailDataListByEncountId(i_encount_id , true );

		foreach( NR_parts_mst_encount_detail item in emd )
		{
			NR_parts_mst_enemy e = Global.param.master.GetMstEnemyData( item.enemy_id , true );
			if( e.kind == (int)MLConstantEnum.MONSTER_TYPE.WANTED )
			{
				return true;
			}
		}
		return false;
	}
	
	public static string GetEnemyPlaceKeyByPlaceModelName(string i_place_mdl_name,
															MLConstantEnum.ENEMY_SIZE i_sz , MLConstantEnum.ENEMY_PLACE i_pl )
	{
		// Each token looks like "1ssk": index 1 is the lowercase size letter and the text from
		// index 2 is the place. For the model "1sgr_1mgr_1ssk_1lsk" with size S and place SK, the
		// token "1ssk" matches and "ssk" is returned. Tokens shorter than two characters throw,
		// and no match returns null.
		string[] name_arr = i_place_mdl_name.Split( '_' );

		foreach( string item in name_arr )
		{
			if( item[1].ToString() == i_sz.ToString().ToLower() && item.Substring(2) == i_pl.ToString().ToLower() )
			{
				return item.Substring(1);
			}
		}
		return null;
	}
	public static string GetEnemyPlaceCameraName( string i_place_mdl_name , string i_place_suffix )
	{
		// Only model "1sgr_1mgr_1ssk_1lsk" with suffix "SSK_01" is remapped, to "SSK_03". Every
		// other model, listed or not, returns the suffix unchanged.
		string	cam_name = i_place_suffix;
		switch( i_place_mdl_name )
		{
			case "1sgr_1mgr_1ssk_1lsk":
				switch( i_place_suffix )
				{
					case "SSK_01":
						cam_name = "SSK_03";
						break;
				}
				break;
			case "1hgr":
				break;
			case "3sgr":
				break;
			case "3sgr_1mgr":
				break;
			case "3sgr_2msk":
				break;
			case "3sgr_3ssk":
				break;
			case "3ssk":
				break;
			case "3ssk_1msk":
				break;
			case "3ssk_2mgr":
				break;
		}

		return cam_name;
	}
}
