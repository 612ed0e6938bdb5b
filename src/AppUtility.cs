/*
 * Static helpers shared by the screens. Apart from one stopwatch they keep no state of their own
 * and read the game's global data in Global.param: the user's tables in user and the master tables
 * in master. Display helpers turn ids and numbers into sprite names and texts. Label helpers write
 * the user's values into NGUI labels and return early when the label or the user record is null.
 * Item lookups try each master item table in turn. Equipment checks compare a user item's id with
 * a character's or tank's slot ids and id-list strings, and the GetEquip* methods run those checks
 * over every character or tank. Team checks gather the LP of the main team's members, and the
 * voice helpers collect the voice files of master lines and hand them to AudioManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// アプリ共通ユーティリティ: asserts, display texts and sprite names, lookups in the user and
/// master data, labels filled from the user's data.
/// </summary>
public static class AppUtility
{
	//=================================================================
	#region アサート
	/// <summary>
	/// A false condition leaves i_code as the error code (-2000: MLErrorCode.ERROR_CODE_CLIENT_ASSERTION) and throws, so the
	/// exception handler takes the game to the error scene.
	/// </summary>
	public static void Assert( bool i_bCondition, string i_message, int i_code )
	{
		// A passing condition returns at once, with no side effect.
		if( i_bCondition )
		{
			return;
		}
		// Only the first failure's code is kept: a code already set by an earlier error is not
		// overwritten before the throw.
		if( MLERROR.ERRORCODE == 0 )
		{
			MLERROR.ERRORCODE = i_code;
		}
		// The message carries the code, e.g. "Assert(-2000): ..." for the client assertion code.
		throw new Exception( "Assert(" + i_code + "): " + i_message );
	}

	public static void Assert( bool i_bCondition, string i_message, Enum i_code )
	{
		// Convert.ToInt32 turns the enum into its numeric value, which becomes the error code.
		Assert( i_bCondition, i_message, Convert.ToInt32( i_code ) );
	}
	#endregion

	//=================================================================
	#region 表示
	/// <summary>
	/// Resistances are damage rates (100 = normal); the screen shows 100 minus the rate.
	/// </summary>
	public static int ToleranceViewParam( int i_param )
	{
		// Example: a rate of 80 shows as 20, and a rate of 150 shows as -50.
		return 100 - i_param;
	}

	// レアリティ 1..5 → rarityBg00..04, 0 or less rarityBg99 (as GetRaritySpriteName).
	public static string GetRarityImageName( int i_rarity )
	{
		// Worked: rarity 3 gives index 2 and so "rarityBg02"; rarity 0 or below gives index 99 and
		// so "rarityBg99". Rarities above 5 are not clamped: 7 gives "rarityBg06".
		int l_index = i_rarity - 1;
		if( l_index < 0 )
		{
			l_index = 99;
		}
		// D2 pads the index to at least two digits, so index 2 formats as "02".
		return string.Format( "rarityBg{0:D2}", l_index );
	}

	public static string GetRarityImageName( Enum i_rarity )
	{
		return GetRarityImageName( Convert.ToInt32( i_rarity ) );
	}

	public static string GetRarityMarkImageName( int i_rarity )
	{
		// Same mapping as GetRarityImageName with the rarityMark prefix: rarity 1 gives
		// "rarityMark00" and rarity 0 gives "rarityMark99".
		int l_index = i_rarity - 1;
		if( l_index < 0 )
		{
			l_index = 99;
		}
		return string.Format( "rarityMark{0:D2}", l_index );
	}

	// 強化値: "+3", nothing for 0.
	public static string GetEnhanceNumText( int i_enhance_num )
	{
		// Negative values also give empty text.
		return ( i_enhance_num > 0 ) ? "+" + i_enhance_num : string.Empty;
	}

	public static string GetCharaClassImageName( int i_character_class )
	{
		// The class number is appended without padding, e.g. class 3 gives "iJob3".
		return "iJob" + i_character_class;
	}

	public static string GetCharaClassImageName( Enum i_character_class )
	{
		return GetCharaClassImageName( Convert.ToInt32( i_character_class ) );
	}

	public static string GetCharaClassStringImageName( int i_character_class )
	{
		// The text-sprite counterpart of GetCharaClassImageName: class 3 gives "txJob3".
		return "txJob" + i_character_class;
	}

	public static string GetCharaGenderName( int i_gender )
	{
		// Any value outside MAN and WOMAN, including an undefined number cast to the enum, falls
		// to the empty string.
		switch( (MLConstantEnum.GENDER)i_gender )
		{
		case MLConstantEnum.GENDER.MAN:		return "男";
		case MLConstantEnum.GENDER.WOMAN:	return "女";
		default:							return string.Empty;
		}
	}

	// 通貨単位 (MLConstantEnum.SHOP_TYPE)
	public static string GetMoneyUnit( int i_shop_type )
	{
		// Shop types other than these three have no unit and give an empty string.
		switch( (MLConstantEnum.SHOP_TYPE)i_shop_type )
		{
		case MLConstantEnum.SHOP_TYPE.G:			return "G";
		case MLConstantEnum.SHOP_TYPE.MT:			return "MT";
		case MLConstantEnum.SHOP_TYPE.HELPER_POINT:	return "pt";
		default:									return string.Empty;
		}
	}

	public static string GetMoneyUnit( Enum i_shop_type )
	{
		return GetMoneyUnit( Convert.ToInt32( i_shop_type ) );
	}

	/// <summary>
	/// NGUI markup ([ff0000], [-], [b], [url=..] ...) taken out of a text.
	/// </summary>
	public static string GetRemoveBBCodeText( string i_text )
	{
		// Null and empty come back unchanged, so callers may pass null.
		if( string.IsNullOrEmpty( i_text ) )
		{
			return i_text;
		}
		// Removed tags: six- or eight-digit hex colour tags, [-], opening and closing b/i/u/s,
		// sub, sup, url with or without a target, and [c]/[/c]. Other bracketed text stays, so
		// "[ff0000]Hit[-] [x]" becomes "Hit [x]".
		return Regex.Replace( i_text, @"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?url(?:=[^\]]*)?|c|/c)\]", string.Empty );
	}

	/// <summary>
	/// How long ago i_date was, from the server's now: "N分前", "N時間前", "N日前".
	/// </summary>
	public static string GetTimeStringByNowTime( DateTime i_date )
	{
		// The span is measured against the server's time from NRequestTimeUtil, not the device
		// clock. A date later than that time gives a negative span, which falls into the
		// under-a-minute text.
		TimeSpan l_span = NRequestTimeUtil.getNowTimeDateTime() - i_date;
		// Each step truncates. 59.9 minutes gives "59分前". 90 minutes fails the hour check
		// (TotalHours 1.5) and gives "1時間前".
		if( l_span.TotalMinutes < 1 )	return "1分以内";
		if( l_span.TotalHours < 1 )		return (int)l_span.TotalMinutes + "分前";
		if( l_span.TotalDays < 1 )		return (int)l_span.TotalHours + "時間前";
		return (int)l_span.TotalDays + "日前";
	}

	public static string GetTitleByTitleId( string i_title_id )
	{
		var l_list = Global.param.master.mst_title_list;
		NR_parts_mst_title l_title;
		// A null id, a missing table and an unknown id all give an empty string instead of
		// throwing.
		if( i_title_id != null && l_list != null && l_list.TryGetValue( i_title_id, out l_title ) )
		{
			return l_title.name;
		}
		return string.Empty;
	}
	#endregion

	//=================================================================
	#region ラベル設定
	// 所持ゴールド
	public static void SetGoldToLabel( UILabel i_label )
	{
		// With no user record yet, the label keeps whatever text it had.
		if( i_label == null || Global.param.user.user_param == null )
		{
			return;
		}
		// N0 writes the number with the current culture's digit grouping and no decimals.
		i_label.text = Global.param.user.user_param.gold.ToString( "N0" );
	}

	/// <summary>
	/// The cost as text; with i_bCheck the label turns red when the user's gold is short.
	/// </summary>
	public static void SetCostToLabel( UILabel i_label, long i_cost, bool i_bCheck = false )
	{
		if( i_label == null )
		{
			return;
		}
		i_label.text = i_cost.ToString( "N0" );
		if( i_bCheck )
		{
			// With no user record the gold counts as 0, so any positive cost turns red.
			long l_gold = ( Global.param.user.user_param != null ) ? Global.param.user.user_param.gold : 0;
			// The colour is touched only when i_bCheck is true; otherwise the label keeps its
			// current colour.
			i_label.color = ( l_gold < i_cost ) ? Color.red : Color.white;
		}
	}

	public static void SetHrToLabel( UILabel i_label )
	{
		if( i_label == null || Global.param.user.user_param == null )
		{
			return;
		}
		// Plain ToString, with no grouping, unlike the gold label.
		i_label.text = Global.param.user.user_param.hr.ToString();
	}

	public static void SetPlayerNameToLabel( UILabel i_label )
	{
		if( i_label == null || Global.param.user.user == null )
		{
			return;
		}
		i_label.text = Global.param.user.user.name;
	}

	public static void SetAppealCommentToLabel( UILabel i_label )
	{
		if( i_label == null || Global.param.user.user_detail == null )
		{
			return;
		}
		i_label.text = Global.param.user.user_detail.appeal_comment;
	}

	public static void SetToggleValue( UIToggle i_toggle, bool i_bValue )
	{
		if( i_toggle == null )
		{
			return;
		}
		i_toggle.value = i_bValue;
	}

	/// <summary>
	/// At the skill's top level the MAX sprite shows instead of the level number.
	/// </summary>
	public static void SetMaxSkill( UILabel i_label, UISprite i_max, string i_skill_id, int i_level )
	{
		// The level text is written even at max and only its visibility changes. When both widgets
		// are given, exactly one of them is shown.
		bool l_bMax = IsMaxSkill( i_skill_id, i_level );
		if( i_label != null )
		{
			i_label.text = i_level.ToString();
			i_label.enabled = !l_bMax;
		}
		if( i_max != null )
		{
			i_max.enabled = l_bMax;
		}
	}

	/// <summary>
	/// True when no skill_detail row of this skill has a higher level.
	/// </summary>
	public static bool IsMaxSkill( string i_skill_id, int i_level )
	{
		// A missing table counts as max, which hides the level number.
		var l_list = Global.param.master.mst_skill_detail_list;
		if( l_list == null )
		{
			return true;
		}
		// Scans every skill_detail row on each call. Example: a skill with rows at levels 1 to 5
		// gives true for level 5 and false for level 3. An unknown skill_id also gives true.
		foreach( NR_parts_mst_skill_detail l_detail in l_list.Values )
		{
			if( l_detail.skill_id == i_skill_id && l_detail.level > i_level )
			{
				return false;
			}
		}
		return true;
	}
	#endregion

	//=================================================================
	#region アイテム
	private static IItemPropertyMaster _find<T>( Dictionary<string, T> i_list, string i_id ) where T : IItemPropertyMaster
	{
		// A null table or a missing id gives null. The result is returned as the interface so that
		// one chain of ?? can mix tables of different record types.
		T l_item;
		if( i_list != null && i_list.TryGetValue( i_id, out l_item ) )
		{
			return l_item;
		}
		return null;
	}

	/// <summary>
	/// The master record of any item table for an item_id; null when no table has it.
	/// </summary>
	public static IItemPropertyMaster GetIItemPropertyMaster( string i_item_id )
	{
		// The guard also keeps a null key away from TryGetValue, which would throw on it.
		if( string.IsNullOrEmpty( i_item_id ) )
		{
			return null;
		}
		MLMasterData l_m = Global.param.master;
		// The first table holding the id wins, in this order: weapons, armour, tank bases, tank
		// parts, other tank items, shells, tools. If an id sat in two tables, the earlier one
		// would shadow the later.
		return _find( l_m.mst_character_weapon_list, i_item_id )
			?? _find( l_m.mst_character_armor_list, i_item_id )
			?? _find( l_m.mst_tank_base_list, i_item_id )
			?? _find( l_m.mst_tank_parts_list, i_item_id )
			?? _find( l_m.mst_tank_other_list, i_item_id )
			?? _find( l_m.mst_tank_shell_list, i_item_id )
			?? _find( l_m.mst_tool_list, i_item_id );
	}

	public static string GetCurrencyDisplayName( string i_item_id )
	{
		IItemPropertyMaster l_master = GetIItemPropertyMaster( i_item_id );
		// Unknown ids fall back to showing the raw id.
		return ( l_master != null ) ? l_master.name : i_item_id;
	}

	public static string GetCurrencyName( string i_item_id )
	{
		// The counter word comes back only for ids found in an item table; unknown ids give empty.
		return ( GetIItemPropertyMaster( i_item_id ) != null ) ? "個" : string.Empty;
	}

	public static string GetCurrencyIconName( string i_item_id )
	{
		IItemPropertyMaster l_master = GetIItemPropertyMaster( i_item_id );
		// Unknown ids give an empty icon name rather than null.
		return ( l_master != null ) ? l_master.icon : string.Empty;
	}

	// 売却額
	public static int CalcItemSalePriceJustOne( int i_sale_price, int i_num, bool i_bNeta )
	{
		// The total is price times count, e.g. 150 × 4 = 600, computed in int.
		return i_sale_price * i_num;
	}

	// 新規入手 (入手記録があり未確認)
	public static bool IsNewItem( string i_item_id )
	{
		// The false is passed through to the lookup. An item with no get record is never new.
		NR_parts_user_get_item l_get = Global.param.user.GetUserGetItemDataByItemId( i_item_id, false );
		// is_check 0 means not yet seen; any other value counts as checked.
		return l_get != null && l_get.is_check == 0;
	}

	public static bool IsNewGetVoicePack( string i_voice_pack_id )
	{
		return IsNewItem( i_voice_pack_id );
	}

	/// <summary>
	/// Key: how many the user holds, Value: how many of those are equipped.
	/// </summary>
	public static KeyValuePair<int, int> GetUserItemHaveAndEquipNumber( string i_item_id )
	{
		MLUserData l_u = Global.param.user;
		int l_have = 0;
		int l_free = 0;
		// Equippable tables hold one row per piece, so rows with the id are counted in the full
		// table and in the not-equipped view.
		l_have += l_u.user_character_weapon_list.Values.Count( e => e.item_id == i_item_id );
		l_free += l_u.GetNotEquipUserCharacterWeaponList().Values.Count( e => e.item_id == i_item_id );
		l_have += l_u.user_character_armor_list.Values.Count( e => e.item_id == i_item_id );
		l_free += l_u.GetNotEquipUserCharacterArmorList().Values.Count( e => e.item_id == i_item_id );
		l_have += l_u.user_tank_base_list.Values.Count( e => e.item_id == i_item_id );
		l_free += l_u.GetNotEquipUserTankBaseList().Values.Count( e => e.item_id == i_item_id );
		l_have += l_u.user_tank_parts_list.Values.Count( e => e.item_id == i_item_id );
		l_free += l_u.GetNotEquipUserTankPartsList().Values.Count( e => e.item_id == i_item_id );
		l_have += l_u.user_tank_other_list.Values.Count( e => e.item_id == i_item_id );
		l_free += l_u.GetNotEquipUserTankOtherList().Values.Count( e => e.item_id == i_item_id );
		// Stackable tools and shells add their num and never count as equipped.
		int l_stack = l_u.user_tool_list.Values.Where( e => e.item_id == i_item_id ).Sum( e => e.num )
			+ l_u.user_tank_shell_list.Values.Where( e => e.item_id == i_item_id ).Sum( e => e.num );
		// Worked: two weapons of the id with one equipped (so one in the free view), plus 5 tools
		// of the id, gives Key 2 + 5 = 7 and Value 2 − 1 = 1.
		return new KeyValuePair<int, int>( l_have + l_stack, l_have - l_free );
	}

	// 売却用: one wrap per user item, carrying its count.
	public static IEnumerable<ItemPropertyUserWrapForSell<T>> SplitItemPropertyUser<T>( IEnumerable<T> i_items ) where T : IItemPropertyUser
	{
		// ToArray evaluates at once, so the wraps are a snapshot, and later changes to the source
		// are not seen.
		return i_items.Select( e => new ItemPropertyUserWrapForSell<T>( e, e.num ) ).ToArray();
	}

	// 売却用: wraps of the same user item merged, counts added.
	public static IEnumerable<ItemPropertyUserWrapForSell<T>> MergeItemPropertyUser<T>( IEnumerable<ItemPropertyUserWrapForSell<T>> i_items ) where T : IItemPropertyUser
	{
		// The key is (table_type, user_item_id), so the same user_item_id in two tables stays
		// apart. Example: two wraps of one tool, with 2 and 3, merge into one wrap with 5 that
		// keeps the first wrap's user record.
		return i_items
			.GroupBy( e => new KeyValuePair<int, long>( e.item_property_user.table_type, e.item_property_user.user_item_id ) )
			.Select( g => new ItemPropertyUserWrapForSell<T>( g.First().item_property_user, g.Sum( e => e.num ) ) )
			.ToArray();
	}

	// 購入可能か (残高を含む)
	public static bool IsBuyItem( CategoryItemElementDataForShopBuyItem i_item, MLConstantEnum.SHOP_TYPE i_type )
	{
		// A null element is never buyable; otherwise the element's canBuyOne flag decides.
		return i_item != null && i_item.canBuyOne;
	}

	/// <summary>
	/// Shows the button of the shop's currency, hides the others and hands it back as the buy
	/// button.
	/// </summary>
	public static void SettingBuyButton( ref UIButton o_buyButton, UIButton i_gold, UIButton i_mt, UIButton i_point, MLConstantEnum.SHOP_TYPE i_type )
	{
		// MT and HELPER_POINT pick their own button; every other type, G included, uses the gold
		// button.
		UIButton l_sel = ( i_type == MLConstantEnum.SHOP_TYPE.MT ) ? i_mt : ( i_type == MLConstantEnum.SHOP_TYPE.HELPER_POINT ) ? i_point : i_gold;
		foreach( UIButton l_btn in new UIButton[] { i_gold, i_mt, i_point } )
		{
			if( l_btn != null )
			{
				// Null buttons are skipped. If the selected button is null, o_buyButton still
				// comes back null.
				l_btn.gameObject.SetActive( l_btn == l_sel );
			}
		}
		// Through ref, the caller's field is replaced directly.
		o_buyButton = l_sel;
	}

	/// <summary>
	/// Stores a reply's user tables; a null table leaves the stored one as it is.
	/// </summary>
	public static void SetUserData( NR_parts_user_param i_user_param, NR_parts_user_character_weapon[] i_weapon, NR_parts_user_character_armor[] i_armor,
	                                NR_parts_user_tool[] i_tool, NR_parts_user_tank[] i_tank, NR_parts_user_tank_base[] i_tank_base,
	                                NR_parts_user_tank_parts[] i_tank_parts, NR_parts_user_tank_other[] i_tank_other,
	                                NR_parts_user_tank_shell[] i_tank_shell, NR_parts_user_get_item[] i_get_item )
	{
		MLUserData l_u = Global.param.user;
		if( i_user_param != null )
		{
			l_u.SetUserParam( i_user_param );
		}
		// Each list array is passed on as given. The setters that take a flag get false; the tank
		// and get-item setters take only the array.
		l_u.SetUserCharacterWeaponList( i_weapon, false );
		l_u.SetUserCharacterArmorList( i_armor, false );
		l_u.SetUserToolList( i_tool, false );
		l_u.SetUserTankList( i_tank );
		l_u.SetUserTankBaseList( i_tank_base, false );
		l_u.SetUserTankPartsList( i_tank_parts, false );
		l_u.SetUserTankOtherList( i_tank_other, false );
		l_u.SetUserTankShellList( i_tank_shell, false );
		l_u.SetUserGetItemList( i_get_item );
	}
	#endregion

	//=================================================================
	#region 装備
	private static bool _inIdList( string i_list, long i_id )
	{
		// A null or empty list holds no id.
		if( string.IsNullOrEmpty( i_list ) )
		{
			return false;
		}
		// Any run of non-digits is a separator, so "12,34", "12 34" and "[12][34]" all yield 12
		// and 34. Empty pieces fail TryParse and are skipped. Whole numbers are compared, so 3
		// does not match in "12,34".
		foreach( string l_s in Regex.Split( i_list, "[^0-9]+" ) )
		{
			long l_v;
			if( long.TryParse( l_s, out l_v ) && l_v == i_id )
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsEquipCharaWeapon( NR_parts_user_character i_chara, NR_parts_user_character_weapon i_weapon )
	{
		// A weapon counts as equipped when its user id sits in any of the character's three weapon
		// slots.
		long l_id = i_weapon.user_character_weapon_id;
		return i_chara.user_weapon_id_1 == l_id || i_chara.user_weapon_id_2 == l_id || i_chara.user_weapon_id_3 == l_id;
	}

	public static bool IsEquipCharaArmor( NR_parts_user_character i_chara, NR_parts_user_character_armor i_armor )
	{
		long l_id = i_armor.user_character_armor_id;
		// Nine armour slots are compared, and an id in any one of them counts.
		return i_chara.user_head_id == l_id || i_chara.user_upper_body_id == l_id || i_chara.user_hand_id == l_id
			|| i_chara.user_lower_body_id == l_id || i_chara.user_foot_id == l_id || i_chara.user_upper_accessory_id == l_id
			|| i_chara.user_lower_accessory_id == l_id || i_chara.user_face_accessory_id == l_id || i_chara.user_other_id == l_id;
	}

	/// <summary>
	/// Chassis, turret or wheel of the tank; with i_bUseTankId the base's own user_tank_id counts too.
	/// </summary>
	public static bool IsEquipTankBase( NR_parts_user_tank i_tank, NR_parts_user_tank_base i_base, bool i_bUseTankId )
	{
		long l_id = i_base.user_tank_base_id;
		// The slot ids are checked first; the user_tank_id link is used only when the caller asks
		// for it.
		if( i_tank.user_chassis_id == l_id || i_tank.user_turret_id == l_id || i_tank.user_wheel_id == l_id )
		{
			return true;
		}
		// Both a value and a match are needed, so a base with no user_tank_id never counts through
		// this path.
		return i_bUseTankId && i_base.user_tank_id.HasValue && i_base.user_tank_id.Value == i_tank.user_tank_id;
	}

	public static bool IsEquipTankParts( NR_parts_user_tank i_tank, NR_parts_user_tank_parts i_parts )
	{
		long l_id = i_parts.user_tank_parts_id;
		// The fixed weapon slots are checked first, then the accessory, cunit and engine id-list
		// strings, which _inIdList parses.
		return i_tank.user_chassis_weapon_id_1 == l_id || i_tank.user_chassis_weapon_id_2 == l_id || i_tank.user_chassis_weapon_id_3 == l_id
			|| i_tank.user_turret_weapon_id_1 == l_id || i_tank.user_turret_weapon_id_2 == l_id || i_tank.user_turret_weapon_id_3 == l_id
			|| _inIdList( i_tank.user_accessory_id_list, l_id ) || _inIdList( i_tank.user_cunit_id_list, l_id )
			|| _inIdList( i_tank.user_engine_id_list, l_id );
	}

	public static bool IsEquipTankOther( NR_parts_user_tank i_tank, NR_parts_user_tank_other i_other )
	{
		// Other items are found only through the tank's id-list string.
		return _inIdList( i_tank.user_other_id_list, i_other.user_tank_other_id );
	}

	// 義足身体: parts fixed to this base.
	public static bool IsEquipFixTankParts( NR_parts_user_tank_base i_base, NR_parts_user_tank_parts i_parts )
	{
		// A fix id of 0 means not fixed, so a base is never matched through 0.
		return i_parts.fix_user_tank_base_id != 0 && i_parts.fix_user_tank_base_id == i_base.user_tank_base_id;
	}

	public static NR_parts_user_character GetEquipChara( NR_parts_user_character_weapon i_weapon )
	{
		// If more than one character holds the weapon, the first in the dictionary's enumeration
		// order wins; null when none does.
		return Global.param.user.user_character_list.Values.FirstOrDefault( c => IsEquipCharaWeapon( c, i_weapon ) );
	}

	public static NR_parts_user_character GetEquipChara( NR_parts_user_character_armor i_armor )
	{
		return Global.param.user.user_character_list.Values.FirstOrDefault( c => IsEquipCharaArmor( c, i_armor ) );
	}

	public static NR_parts_user_tank GetEquipTank( NR_parts_user_tank_base i_base )
	{
		// Passes false, so only the chassis, turret and wheel slot ids count, not the base's own
		// user_tank_id.
		return Global.param.user.user_tank_list.Values.FirstOrDefault( t => IsEquipTankBase( t, i_base, false ) );
	}

	public static NR_parts_user_tank GetEquipTank( NR_parts_user_tank_parts i_parts )
	{
		return Global.param.user.user_tank_list.Values.FirstOrDefault( t => IsEquipTankParts( t, i_parts ) );
	}

	public static NR_parts_user_tank GetEquipTank( NR_parts_user_tank_other i_other )
	{
		return Global.param.user.user_tank_list.Values.FirstOrDefault( t => IsEquipTankOther( t, i_other ) );
	}
	#endregion

	//=================================================================
	#region チーム
	public static NR_parts_user_team GetMainTeam()
	{
		// A null detail or team table gives null. The team id comes from user_detail.
		if( Global.param.user.user_detail == null || Global.param.user.user_team_list == null )
		{
			return null;
		}
		return Global.param.user.GetUserTeamData( Global.param.user.user_detail.user_team_id, false );
	}

	private static List<int> _mainTeamCharaLp()
	{
		List<int> l_lp = new List<int>();
		// With no main team the list is empty, so the checks below see no members.
		NR_parts_user_team l_team = GetMainTeam();
		if( l_team == null )
		{
			return l_lp;
		}
		// Covers the leader and both members. Id 0 marks an empty slot and is skipped, as are ids
		// missing from the param table.
		foreach( long l_id in new long[] { l_team.leader_user_character_id, l_team.member1_user_character_id, l_team.member2_user_character_id } )
		{
			NR_parts_user_character_param l_param;
			if( l_id != 0 && Global.param.user.user_character_param_list != null && Global.param.user.user_character_param_list.TryGetValue( l_id, out l_param ) )
			{
				l_lp.Add( l_param.lp );
			}
		}
		return l_lp;
	}

	private static List<int> _mainTeamTankLp()
	{
		List<int> l_lp = new List<int>();
		NR_parts_user_team l_team = GetMainTeam();
		if( l_team == null )
		{
			return l_lp;
		}
		// Same as the character list, with tanks looked up in user_tank_list and read for their
		// own lp.
		foreach( long l_id in new long[] { l_team.leader_user_tank_id, l_team.member1_user_tank_id, l_team.member2_user_tank_id } )
		{
			NR_parts_user_tank l_tank;
			if( l_id != 0 && Global.param.user.user_tank_list != null && Global.param.user.user_tank_list.TryGetValue( l_id, out l_tank ) )
			{
				l_lp.Add( l_tank.lp );
			}
		}
		return l_lp;
	}

	// 兵士が一人でも LP 0
	public static bool IsDeathCharacterInMainTeam()
	{
		// Any on an empty list is false, so having no main team reads as nobody dead.
		return _mainTeamCharaLp().Any( lp => lp <= 0 );
	}

	// 兵士が全員 LP 0
	public static bool IsAllDeathCharacterInMainTeam()
	{
		List<int> l_lp = _mainTeamCharaLp();
		// All is true on an empty list, so the Count check keeps an empty team from counting as
		// all dead.
		return l_lp.Count > 0 && l_lp.All( lp => lp <= 0 );
	}

	// 戦車が一台でも大破 (LP 0)
	public static bool IsBadlyDamagedTankInMainTeam()
	{
		return _mainTeamTankLp().Any( lp => lp <= 0 );
	}

	// 兵士も戦車も全て LP 0
	public static bool IsZeroLpInMainTeam()
	{
		List<int> l_lp = _mainTeamCharaLp();
		// Characters and tanks are pooled: the result is true only when every member found,
		// soldier or tank, has LP 0 or less.
		l_lp.AddRange( _mainTeamTankLp() );
		return l_lp.Count > 0 && l_lp.All( lp => lp <= 0 );
	}

	/// <summary>
	/// The character paired with the tank in any team slot; 0 when none rides it.
	/// </summary>
	public static long GetRideCharaIdByTankId( long i_user_tank_id )
	{
		if( Global.param.user.user_team_list == null )
		{
			return 0;
		}
		// Teams are scanned in enumeration order, and within a team the leader, member1 and
		// member2 slots are checked in turn; the first match wins.
		foreach( NR_parts_user_team l_team in Global.param.user.user_team_list.Values )
		{
			if( l_team.leader_user_tank_id == i_user_tank_id )	return l_team.leader_user_character_id;
			if( l_team.member1_user_tank_id == i_user_tank_id )	return l_team.member1_user_character_id;
			if( l_team.member2_user_tank_id == i_user_tank_id )	return l_team.member2_user_character_id;
		}
		return 0;
	}

	// 助っ人ユーザーID (0: なし)
	public static long GetHelperId()
	{
		return ( Global.param.user.user_detail != null ) ? Global.param.user.user_detail.helper_user_id : 0;
	}
	#endregion

	//=================================================================
	#region フレンド
	public static bool IsFriendByUserId( long i_user_id )
	{
		var l_list = Global.param.user.user_friend_list;
		return l_list != null && l_list.Values.Any( f => f.friend_user_id == i_user_id );
	}

	// 申請中: a friend record whose user is not in the friend list yet.
	public static bool IsFriendRequestByUserId( NR_parts_user_friend i_friend )
	{
		return i_friend != null && !IsFriendByUserId( i_friend.friend_user_id );
	}

	public static long GetFriendId( NR_parts_user_friend i_friend )
	{
		return ( i_friend != null ) ? i_friend.friend_user_id : 0;
	}

	public static bool IsLimitFriend()
	{
		var l_list = Global.param.user.user_friend_list;
		// A missing friend table counts as zero friends.
		int l_num = ( l_list != null ) ? l_list.Count : 0;
		// Without user_detail the limit is unknown and false comes back. Example: with friend_max
		// 50, holding 50 friends gives true.
		return Global.param.user.user_detail != null && l_num >= Global.param.user.user_detail.friend_max;
	}
	#endregion

	//=================================================================
	#region ボイス
	private static List<string> _voiceFiles( MLConstantEnum.SERIF i_timing, string i_relate_id )
	{
		List<string> l_files = new List<string>();
		// Lines are looked up by the timing enum's name string, and false is passed through to the
		// lookup.
		List<NR_parts_mst_serif> l_list = Global.param.master.GetMstSerifListByTimingId( i_timing.ToString(), false );
		if( l_list == null )
		{
			return l_files;
		}
		foreach( NR_parts_mst_serif l_serif in l_list )
		{
			// A null relate_id takes every line of the timing. Lines with no voice file are
			// skipped, and Contains keeps each file once, in first-seen order.
			if( ( i_relate_id == null || l_serif.relate_id == i_relate_id ) && !string.IsNullOrEmpty( l_serif.voice_file ) && !l_files.Contains( l_serif.voice_file ) )
			{
				l_files.Add( l_serif.voice_file );
			}
		}
		return l_files;
	}

	/// <summary>
	/// Loads the voices of a timing's lines for one operator (relate_id), then calls back.
	/// </summary>
	public static void LoadVoiceBySerifTiming( MLConstantEnum.SERIF i_timing, string i_relate_id, Action i_callback )
	{
		List<string> l_files = _voiceFiles( i_timing, i_relate_id );
		// With nothing to load the callback runs at once, on this call, so callers get it in every
		// case.
		if( l_files.Count == 0 )
		{
			if( i_callback != null ) i_callback();
			return;
		}
		// With files to load, running the callback is left to AudioManager.AddVoices.
		AudioManager.AddVoices( l_files, i_callback );
	}

	public static void LoadVoiceBySerifId( string i_serif_id, Action i_callback )
	{
		NR_parts_mst_serif l_serif = Global.param.master.GetMstSerifList( i_serif_id, false );
		// For an unknown serif, or one with no voice file, the callback runs at once.
		if( l_serif == null || string.IsNullOrEmpty( l_serif.voice_file ) )
		{
			if( i_callback != null ) i_callback();
			return;
		}
		AudioManager.AddVoice( l_serif.voice_file, i_callback );
	}

	/// <summary>
	/// One of the timing's voice files at random; empty when it has none.
	/// </summary>
	public static string GetRandomVoiceFileByTimingId( MLConstantEnum.SERIF i_timing )
	{
		List<string> l_files = _voiceFiles( i_timing, null );
		if( l_files.Count == 0 )
		{
			return string.Empty;
		}
		// The int overload of Range excludes the upper bound, so indexes 0 to Count−1 can be
		// picked. Duplicates were already removed, so each distinct file has an equal chance.
		return l_files[ UnityEngine.Random.Range( 0, l_files.Count ) ];
	}
	#endregion

	//=================================================================
	#region その他
	public static bool GetRandomBool()
	{
		// The int overload of Range(0, 2) returns 0 or 1, so each result has even odds.
		return UnityEngine.Random.Range( 0, 2 ) == 1;
	}

	public static int GetRandomBoolExchangeInt()
	{
		return GetRandomBool() ? 1 : 0;
	}

	/// <summary>
	/// Rectangles overlap (touching edges don't count).
	/// </summary>
	public static bool IsCollision( Rect i_a, Rect i_b )
	{
		// The strict < means rects that only share an edge don't collide. Example: a at x 0 with
		// width 10 and b at x 10 gives 10 < 10, which is false.
		return i_a.x < i_b.x + i_b.width && i_b.x < i_a.x + i_a.width
			&& i_a.y < i_b.y + i_b.height && i_b.y < i_a.y + i_a.height;
	}

	// 名前のオブジェクトにある T
	public static T FindComponent<T>( string i_name ) where T : Component
	{
		GameObject l_obj = GameObject.Find( i_name );
		// GameObject.Find sees only active objects. The result is null when there is no such
		// object or it has no T.
		return ( l_obj != null ) ? l_obj.GetComponent<T>() : null;
	}

	// 文字列の SHA-1 (UTF-8, 小文字16進)
	public static string Sha1Sum( string i_text )
	{
		// The using block disposes the SHA1 instance after the hash.
		using( SHA1 l_sha1 = SHA1.Create() )
		{
			byte[] l_hash = l_sha1.ComputeHash( Encoding.UTF8.GetBytes( i_text ) );
			StringBuilder l_sb = new StringBuilder( l_hash.Length * 2 );
			foreach( byte l_b in l_hash )
			{
				// x2 writes two lowercase hex digits per byte, so the 20-byte digest becomes 40
				// characters.
				l_sb.Append( l_b.ToString( "x2" ) );
			}
			return l_sb.ToString();
		}
	}

	/// <summary>
	/// Deletes the downloaded resources: the audio (.acb/.awb) and movies (.usm) that AudioDownLoader
	/// and MovieDownloader save under LocalFileManager.getPath(), and the asset bundle cache. The
	/// device id and the save files there stay; the next login downloads the audio and movies again.
	/// </summary>
	public static void DeleteResources()
	{
		// Only the top folder is scanned, so subfolders and files with other extensions stay.
		string l_path = LocalFileManager.getPath();
		if( System.IO.Directory.Exists( l_path ) )
		{
			foreach( string l_file in System.IO.Directory.GetFiles( l_path ) )
			{
				string l_ext = System.IO.Path.GetExtension( l_file );
				// The extension comparison is exact and case-sensitive.
				if( l_ext == ".acb" || l_ext == ".awb" || l_ext == ".usm" )
				{
					System.IO.File.Delete( l_file );
				}
			}
		}
		// Clears Unity's asset bundle cache, whether or not any audio or movie files were found.
		Caching.CleanCache();
	}

	/// <summary>
	/// One stopwatch shared by every caller: a second StartStopWatch resets the timing already
	/// running.
	/// </summary>
	private static Stopwatch mst_stopwatch = new Stopwatch();

	public static void StartStopWatch()
	{
		mst_stopwatch.Reset();
		mst_stopwatch.Start();
	}

	// 計測時間のログ
	public static void DumpStopWatchElaspedTime( string i_name )
	{
		// Stop does not reset the stopwatch. The logged time runs from the last StartStopWatch, so
		// a second dump with no restart in between logs the same figure.
		mst_stopwatch.Stop();
		UnityEngine.Debug.Log( "[StopWatch] " + i_name + " : " + mst_stopwatch.ElapsedMilliseconds + "ms" );
	}
	#endregion
}
