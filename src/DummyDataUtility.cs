/*
 * Builds placeholder game records with fixed or random field values: each Create method makes one
 * record, fills it through initialize with a dictionary of string keys, and returns it. The random
 * values come from UnityEngine.Random.Range with int arguments, whose upper bound is exclusive, so
 * Range(0, 2) yields only 0 or 1. The static counters carry state from one call to the next. m_Id
 * is shared by CreateMstTool, CreateUserTool and CreateUserSummary, so the tool ids a caller gets
 * depend on how many of those calls came before. Nothing in this class resets the counters.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DummyDataUtility
{

	/// <summary>
	/// Source of the seven-digit number in "ML_" tool ids. CreateMstTool and CreateUserTool read it
	/// and then increment it, and CreateUserSummary increments it without reading it.
	/// </summary>
	public static int		m_Id = 0;
	/// <summary>
	/// Only CreateUserTool reads and advances this counter, so the first user tool gets
	/// user_tool_id 0 and each later one gets the next integer.
	/// </summary>
	public static int		m_UserToolId = 0;
	public static int		m_SkillId = 0;
	public static int		m_ArmorId = 0;
	/// <summary>
	/// Advanced by both CreateCharacterWepon and CreateCharacterParam. Neither method reads it,
	/// because the record ids they build come from their arguments or are fixed at 0.
	/// </summary>
	public static int		m_WeponId = 0;

	//--------------------------------------------------------------------------

	public static NR_parts_sys_banner[] CreateSystemBanner ()
	{
		// Builds six banners with ids 1 to 6, in that order. All six share the same start_date and
		// end_date strings, so they differ only in id, link and banner key.
		List< NR_parts_sys_banner > temp_List = new List< NR_parts_sys_banner >();
		// Each block makes a fresh instance before initialize and Add, so every list entry holds
		// its own values.
		NR_parts_sys_banner temp_Banner = new NR_parts_sys_banner ();
		temp_Banner.initialize (new Dictionary< object, object > () { 
			{"banner_id",			1},
			{"link",				"NONE"},
			{"banner",				"infoBanner0000"},
			{"start_date",			"1000-1-1"},
			{"end_date",			"9999-12-31"},
		});
		temp_List.Add (temp_Banner);
		// The variable is reassigned here rather than reinitialized. The entry added above
		// therefore keeps its values.
		temp_Banner = new NR_parts_sys_banner ();
		temp_Banner.initialize (new Dictionary< object, object > () { 
			{"banner_id",			2},
			{"link",				"nomal_lot_00001"},
			{"banner",				"infoBanner0001"},
			{"start_date",			"1000-1-1"},
			{"end_date",			"9999-12-31"},
		});
		temp_List.Add (temp_Banner);
		temp_Banner = new NR_parts_sys_banner ();
		temp_Banner.initialize (new Dictionary< object, object > () { 
			{"banner_id",			3},
			{"link",				"voice_lot_00000"},
			{"banner",				"infoBanner0005"},
			{"start_date",			"1000-1-1"},
			{"end_date",			"9999-12-31"},
		});
		temp_List.Add (temp_Banner);
		temp_Banner = new NR_parts_sys_banner ();
		temp_Banner.initialize (new Dictionary< object, object > () { 
			{"banner_id",			4},
			{"link",				"DAYLY_MADDOG"},
			{"banner",				"infoBanner0008"},
			{"start_date",			"1000-1-1"},
			{"end_date",			"9999-12-31"},
		});
		temp_List.Add (temp_Banner);
		temp_Banner = new NR_parts_sys_banner ();
		temp_Banner.initialize (new Dictionary< object, object > () { 
			{"banner_id",			5},
			{"link",				"DAYLY_QUEST"},
			{"banner",				"infoBanner0011"},
			{"start_date",			"1000-1-1"},
			{"end_date",			"9999-12-31"},
		});
		temp_List.Add (temp_Banner);
		temp_Banner = new NR_parts_sys_banner ();
		temp_Banner.initialize (new Dictionary< object, object > () { 
			{"banner_id",			6},
			{"link",				"DAYLY_TARGET"},
			{"banner",				"infoBanner0012"},
			{"start_date",			"1000-1-1"},
			{"end_date",			"9999-12-31"},
		});
		temp_List.Add (temp_Banner);
		// ToArray copies the list into a new array of length six, in insertion order, so index 0
		// holds banner_id 1.
		return temp_List.ToArray();
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_login_bonus_history CreateBonusHistory (int io_BonusType = -1)
	{
		// -1 is the sentinel for "pick a type". Any other value, including one outside 0 to 3, is
		// stored unchanged. The parameter is passed by value, so the caller's variable is never
		// updated.
		if (io_BonusType == -1)
		{
			// Int Range has an exclusive maximum, so this yields 0, 1, 2 or 3.
			io_BonusType = Random.Range (0, 4);
		}
		NR_parts_user_login_bonus_history temp_LoginBonusHistory = new NR_parts_user_login_bonus_history ();
		// days is drawn from 1 to 799. The ids are 0 and login_bonus_id and item_json are empty,
		// so only type and days vary between calls.
		temp_LoginBonusHistory.initialize (new Dictionary< object, object > () { 
			{"user_login_bonus_history_id",	0},
			{"user_id",						0},
			{"login_bonus_id",				string.Empty},
			{"login_bonus_type",			io_BonusType},
			{"days",						Random.Range(1, 800)},
			{"item_json",					string.Empty},
			{"is_check",					0}
		});
		return temp_LoginBonusHistory;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_present CreateUserPresent ()
	{
		NR_parts_user_present temp_LoginPresent = new NR_parts_user_present ();
		// Only item_id varies, from 0 to 99. The send date, title and num of 1 are the same on
		// every call.
		temp_LoginPresent.initialize (new Dictionary< object, object > () { 
			{"user_present_id",				0},
			{"user_id",						0},
			{"send_date",					"2015-2-13 14:36:51"},
			{"title",						"タイトル"},
			{"mail_id",						0},
			{"status",						0},
			{"type",						0},
			{"item_id",						Random.Range(0, 100)},
			{"num",							1}
		});
		return temp_LoginPresent;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_mail CreateUserMail ()
	{
		NR_parts_user_mail temp_LoginMail = new NR_parts_user_mail ();
		// is_protect is 0 or 1. Every other field is fixed, and item_json is empty.
		temp_LoginMail.initialize (new Dictionary< object, object > () { 
			{"user_mail_id",				0},
			{"user_id",						0},
			{"send_date",					"2015-2-13 14:36:51"},
			{"title",						"メールタイトル"},
			{"body",						"メールの本文が入ります。"},
			{"mail_id",						0},
			{"status",						0},
			{"is_protect",					Random.Range(0, 2)},
			{"item_json",					string.Empty}
		});
		return temp_LoginMail;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_talk CreateUserTalk ()
	{
		NR_parts_user_talk temp_UserTalk = new NR_parts_user_talk ();
		// is_check and is_close are drawn independently, each 0 or 1, so all four combinations can
		// occur. CreateUserGuest uses the same field set and draws, differing only in the id key.
		temp_UserTalk.initialize (new Dictionary< object, object > () { 
			{"user_talk_id",				0},
			{"user_id",						0},
			{"guest_id",					string.Empty},
			{"talk_id",						string.Empty},
			{"is_check",					Random.Range(0, 2)},
			{"is_close",					Random.Range(0, 2)}
		});
		return temp_UserTalk;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_guest CreateUserGuest ()
	{
		NR_parts_user_guest temp_UserGuest = new NR_parts_user_guest ();
		// Same layout as CreateUserTalk except that the first key is user_guest_id.
		temp_UserGuest.initialize (new Dictionary< object, object > () { 
			{"user_guest_id",				0},
			{"user_id",						0},
			{"guest_id",					string.Empty},
			{"talk_id",						string.Empty},
			{"is_check",					Random.Range(0, 2)},
			{"is_close",					Random.Range(0, 2)}
		});
		return temp_UserGuest;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_mst_tool CreateMstTool ()
	{
		NR_parts_mst_tool temp_PartsMstTool = new NR_parts_mst_tool ();
		// tool_id is built from m_Id before the increment below. With m_Id at 42 it becomes
		// "ML_0000042". The "0000000" format pads to seven digits, and a value above 9999999
		// simply prints more digits. type is 1 to 6, kind is 1 to 20 and rarity is 1 to 5. price
		// and sale_price are drawn separately from 1 to 998, so sale_price can exceed price.
		temp_PartsMstTool.initialize (new Dictionary< object, object > () { 
			{"tool_id",						"ML_" + m_Id.ToString("0000000")},
			{"name",						"アイテム名です"},
			{"type",						Random.Range (1, 7)},
			{"kind",						Random.Range (1, 21)},
			{"rarity",						Random.Range (1, 6)},
			{"is_disposable",				AppUtility.GetRandomBool()},
			{"price",						Random.Range(1, 999)},
			{"sale_price",					Random.Range(1, 999)},
			{"is_paid",						AppUtility.GetRandomBool()},
			{"condition_gender",			0},
			{"condition_class",				string.Empty},
			{"pile",						0},
			{"consumption",					0},
			{"target_1",					0},
			{"target_2",					0},
			{"target_3",					0},
			{"store_use_flag",				0},
			{"map_use_flag",				0},
			{"battle_use_flag",				0},
			{"battle_effect_id",			string.Empty},
			{"battle_effect_val",			string.Empty},
			{"use_effect_id",				string.Empty},
			{"use_effect_val",				string.Empty},
			{"description",					string.Empty},
			{"battle_description",			string.Empty},
			{"use_description",				string.Empty}
		});

		// The increment happens after the record is built, so the record keeps the old number and
		// the next tool call gets the next one.
		m_Id++;

		return temp_PartsMstTool;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_tool CreateUserTool ()
	{
		NR_parts_user_tool temp_PartsUserTool = new NR_parts_user_tool ();
		// user_tool_id and tool_id come from two different counters that drift apart. After two
		// CreateMstTool calls from a fresh start, the first CreateUserTool yields user_tool_id 0
		// and tool_id "ML_0000002", so it does not point at either master tool just created. num
		// is 1 to 98.
		temp_PartsUserTool.initialize (new Dictionary< object, object > () { 
			{"user_tool_id",				m_UserToolId},
			{"user_id",						0},
			{"tool_id",						"ML_" + m_Id.ToString("0000000")},
			{"num",							Random.Range(1, 99)},
			{"is_protect",					AppUtility.GetRandomBoolExchangeInt()}
		});

		// Both counters advance together here, but only m_Id is also advanced by the other
		// methods.
		m_Id++;
		m_UserToolId++;

		return temp_PartsUserTool;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_summary CreateUserSummary ()
	{
		NR_parts_user_summary temp_PartsUserSummary = new NR_parts_user_summary ();
		// Every stat is an independent draw from 1 to 9998, so hp can be greater than hp_max.
		// character_class is 0 to 4, and hr and level are 1 to 98.
		temp_PartsUserSummary.initialize (new Dictionary< object, object > () { 
			{"user_id",						0},
			{"user_name",					"ユーザー名です"},
			{"login_date",					"2015-2-13 14:36:51"},
			{"hr",							Random.Range (1, 99)},
			{"user_title_id",				0},
			{"comment",						"コメントが入ります。"},
			{"user_character_id",			0},
			{"character_class",				Random.Range (0, 5)},
			{"level",						Random.Range (1, 99)},
			{"hp",							Random.Range (1, 9999)},
			{"hp_max",						Random.Range (1, 9999)},
			{"lp",							Random.Range (1, 9999)},
			{"hit",							Random.Range (1, 9999)},
			{"offense",						Random.Range (1, 9999)},
			{"avoidance",					Random.Range (1, 9999)},
			{"defense",						Random.Range (1, 9999)},
			{"speed",						Random.Range (1, 9999)},
			{"perception",					Random.Range (1, 9999)},
			{"combat",						Random.Range (1, 9999)},
			{"operation",					Random.Range (1, 9999)},
			{"lucky",						Random.Range (1, 9999)}
		});

		// m_Id is not used in this record, but it is still incremented. Each summary created
		// therefore skips one number in later tool ids.
		m_Id++;

		return temp_PartsUserSummary;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_character_skill CreateCharacterSkill (string i_SlillId = "")
	{
		NR_parts_user_character_skill temp_PartsUserCharacterSkill = new NR_parts_user_character_skill ();
		// skill_id is the caller's string as given, and is empty by default. The only random field
		// is is_check, which is 0 or 1.
		temp_PartsUserCharacterSkill.initialize (new Dictionary< object, object > () { 
			{"user_character_skill_id",		0},
			{"user_id",						0},
			{"user_character_id",			0},
			{"skill_id",					i_SlillId},
			{"skill_level",					1},
			{"total_skill_point",			0},
			{"is_check",					Random.Range(0, 2)}
		});
		return temp_PartsUserCharacterSkill;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_character_armor CreateCharacterArmor (long i_UserArmorId = 0, string i_ArmorId = "")
	{
		NR_parts_user_character_armor temp_PartsUserCharacterArmor = new NR_parts_user_character_armor ();
		// Both ids come from the arguments, with defaults 0 and an empty string.
		// porting_character_armor_id is null here, while the weapon record uses an empty string
		// for its porting id. enhance_num is 0 or 1, skill_level is 1 to 98 and is_protect is 0 or
		// 1.
		temp_PartsUserCharacterArmor.initialize (new Dictionary< object, object > () { 
			{"user_character_armor_id",		i_UserArmorId},
			{"user_id",						0},
			{"user_character_id",			0},
			{"helper_user_id",				0},
			{"character_armor_id",			i_ArmorId},
			{"porting_character_armor_id",	null},
			{"m_helper_user_id",			0},
			{"enhance_num",					Random.Range(0, 2)},
			{"skill_level",					Random.Range(1, 99)},
			{"is_protect",					Random.Range(0, 2)}
		});
		return temp_PartsUserCharacterArmor;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_character_weapon CreateCharacterWepon (long i_UserWeponId = 0, string i_WeponId = "")
	{
		NR_parts_user_character_weapon temp_PartsUserCharacterWepon = new NR_parts_user_character_weapon ();
		// Unlike the armor record, enhance_num here ranges from 1 to 98.
		temp_PartsUserCharacterWepon.initialize (new Dictionary< object, object > () { 
			{"user_character_weapon_id",	i_UserWeponId},
			{"user_id",						0},
			{"character_weapon_id",			i_WeponId},
			{"porting_character_weapon_id",	string.Empty},
			{"helper_user_id",				0},
			{"enhance_num",					Random.Range(1, 99)},
			{"skill_level",					Random.Range(1, 99)},
			{"is_protect",					Random.Range(0, 2)}
		});
		// Advances the shared weapon counter. The returned record's id is still i_UserWeponId, not
		// the counter.
		m_WeponId++;
		return temp_PartsUserCharacterWepon;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_character_param CreateCharacterParam ()
	{
		NR_parts_user_character_param temp_PartsUserCharacterParm = new NR_parts_user_character_param ();
		// level, exp, skill_point, state and the four stats at the end are 1 to 998, and lp is 1
		// to 98. hp and hp_max are separate draws from 1 to 9998, so hp can exceed hp_max.
		temp_PartsUserCharacterParm.initialize (new Dictionary< object, object > () { 
			{"user_character_param_id",		0},
			{"user_id",						0},
			{"helper_user_id",				0},
			{"user_character_id",			0},
			{"level",						Random.Range(1, 999)},
			{"exp",							Random.Range(1, 999)},
			{"skill_point",					Random.Range(1, 999)},
			{"state",						Random.Range(1, 999)},
			{"lp",							Random.Range(1, 99)},
			{"hp",							Random.Range(1, 9999)},
			{"hp_max",						Random.Range(1, 9999)},
			{"perception",					Random.Range(1, 999)},
			{"combat",						Random.Range(1, 999)},
			{"operation",					Random.Range(1, 999)},
			{"lucky",						Random.Range(1, 999)},
			{"gloss",						Random.Range(1, 999)}
		});
		// The same counter that CreateCharacterWepon advances is incremented here too.
		m_WeponId++;
		return temp_PartsUserCharacterParm;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_character CreateCharacter ()
	{
		NR_parts_user_character temp_PartsUserCharacter = new NR_parts_user_character ();
		// Gender, 0 or 1, is the only random field. The equipment slot ids are fixed: weapons 1
		// and 2, upper body 1, hand 2, lower body 3 and foot 4. Every character created has the
		// same loadout.
		temp_PartsUserCharacter.initialize (new Dictionary< object, object > () { 
			{"user_character_id",			0},
			{"user_id",						0},
			{"helper_user_id",				0},
			{"name",						"名前が入ります"},
			{"character_class",				0},
			{"gender",						Random.Range(0, 2)},
			{"body",						0},
			{"body_color",					0},
			{"face",						0},
			{"hair",						0},
			{"hair_color",					0},
			{"user_weapon_id_1",			1},
			{"user_weapon_id_2",			2},
			{"user_weapon_id_3",			0},
			{"user_head_id",				0},
			{"user_upper_body_id",			1},
			{"user_hand_id",				2},
			{"user_lower_body_id",			3},
			{"user_foot_id",				4},
			{"user_upper_accessory_id",		0},
			{"user_lower_accessory_id",		0},
			{"user_face_accessory_id",		0},
			{"user_other_id",				0},
			{"helper_skill_json",			string.Empty}
		});
		return temp_PartsUserCharacter;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_tank CreateUserTank (long i_UserTankId = 0)
	{
		NR_parts_user_tank temp_PartsUserTank = new NR_parts_user_tank ();
		// Nothing here is random. Apart from the id passed in, every call returns the same tank,
		// with lp and sp at 100, fixed chassis, turret and wheel ids, and a null rental_status.
		temp_PartsUserTank.initialize (new Dictionary< object, object > () { 
			{"user_tank_id",						i_UserTankId},
			{"user_id",								0},
			{"name",								"名前が入ります"},
			{"lp",									100},
			{"sp",									100},
			{"color",								string.Empty},
			{"tank_decal_id",						"TC_00000"},
			{"unlock_tank_decal_id_list",			string.Empty},
			{"user_chassis_id",						2},
			{"user_chassis_weapon_id_1",			3},
			{"user_chassis_weapon_id_2",			0},
			{"user_chassis_weapon_id_3",			0},
			{"user_turret_id",						2},
			{"user_turret_weapon_id_1",				4},
			{"user_turret_weapon_id_2",				0},
			{"user_turret_weapon_id_3",				0},
			{"user_wheel_id",						3},
			{"user_accessory_id_list",				string.Empty},
			{"user_cunit_id_list",					string.Empty},
			{"user_engine_id_list",					string.Empty},
			{"user_other_id_list",					string.Empty},
			{"user_shell_json",						string.Empty},
			{"rental_tank_id",						string.Empty},
			{"init_tank_id",						string.Empty},
			{"rental_status",						null},
			{"rental_date",							string.Empty}
		});
		return temp_PartsUserTank;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_tank_base CreateUserTankBase (long i_UserTankId = 0, string i_TankBaseId = "")
	{
		NR_parts_user_tank_base temp_PartsUserTankBase = new NR_parts_user_tank_base ();
		// The argument named i_UserTankId is stored under user_tank_base_id. The other, parts and
		// shell methods below follow the same pattern for their own id keys.
		temp_PartsUserTankBase.initialize (new Dictionary< object, object > () { 
			{"user_tank_base_id",			i_UserTankId},
			{"user_id",						0},
			{"tank_base_id",				i_TankBaseId},
			{"enhance_num",					0},
			{"skill_level",					1},
			{"is_protect",					1}
		});
		return temp_PartsUserTankBase;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_tank_other CreateUserTankOther (long i_UserTankId = 0, string i_TankOtherId = "")
	{
		NR_parts_user_tank_other temp_PartsUserTankOther = new NR_parts_user_tank_other ();
		// is_protect is fixed at 1, as in the other tank records, and the ids come entirely from
		// the arguments.
		temp_PartsUserTankOther.initialize (new Dictionary< object, object > () { 
			{"user_tank_other_id",			i_UserTankId},
			{"user_id",						0},
			{"is_protect",					1},
			{"tank_other_id",				i_TankOtherId}
		});
		return temp_PartsUserTankOther;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_tank_parts CreateUserTankParts (long i_UserTankId = 0, string i_TankPartsId = "")
	{
		NR_parts_user_tank_parts temp_PartsUserTankParts = new NR_parts_user_tank_parts ();
		// porting_tank_parts_id is null, matching the armor record rather than the weapon one.
		temp_PartsUserTankParts.initialize (new Dictionary< object, object > () { 
			{"user_tank_parts_id",			i_UserTankId},
			{"user_id",						0},
			{"tank_parts_id",				i_TankPartsId},
			{"porting_tank_parts_id",		null},
			{"enhance_num",					0},
			{"skill_level",					1},
			{"is_protect",					1}
		});
		return temp_PartsUserTankParts;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_tank_shell CreateUserTankShell (long i_UserTankId = 0, string i_TankShellId = "")
	{
		NR_parts_user_tank_shell temp_PartsUserTankShell = new NR_parts_user_tank_shell ();
		// Always a single shell (num 1), protected, with ids taken from the arguments.
		temp_PartsUserTankShell.initialize (new Dictionary< object, object > () { 
			{"user_tank_shell_id",			i_UserTankId},
			{"user_id",						0},
			{"tank_shell_id",				i_TankShellId},
			{"num",							1},
			{"is_protect",					1}
		});
		return temp_PartsUserTankShell;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_wanted CreateUserWanted (long i_UserWantedId = 0, string i_WantedId = "")
	{
		NR_parts_user_wanted temp_PartsUserWanted = new NR_parts_user_wanted ();
		// The counts are fixed: one win and one meeting, no gets and no continues. The date fields
		// are empty strings.
		temp_PartsUserWanted.initialize (new Dictionary< object, object > () { 
			{"user_wanted_id",				i_UserWantedId},
			{"user_id",						0},
			{"wanted_type",					0},
			{"wanted_id",					i_WantedId},
			{"wanted_date",					string.Empty},
			{"repop_date",					string.Empty},
			{"win_count",					1},
			{"get_count",					0},
			{"meet_count",					1},
			{"continue_count",				0},
		});
		return temp_PartsUserWanted;
	}

	//--------------------------------------------------------------------------

	public static NR_parts_user_target CreateUserTarget (long i_UserTargetId = 0, string i_TargetId = "")
	{
		NR_parts_user_target temp_PartsUserTarget = new NR_parts_user_target ();
		// Built the same way as the wanted record: the ids come from the arguments, win_count is 1
		// and status is 0.
		temp_PartsUserTarget.initialize (new Dictionary< object, object > () { 
			{"user_target_id",				i_UserTargetId},
			{"user_id",						0},
			{"target_type",					0},
			{"target_id",					i_TargetId},
			{"target_date",					string.Empty},
			{"win_count",					1},
			{"status",						0}
		});
		return temp_PartsUserTarget;
	}
}
