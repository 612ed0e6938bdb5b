/*
 * Turns numeric game codes into localized display strings by choosing a StringTableKeys key and
 * fetching it with TextGet.GetText. Each lookup returns "?" for a code it does not list, except
 * GetCharaArmorTypeText, which tests its argument against several flag values and joins the name
 * of every match.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MLTextUtility
{
	#region キャラクター

	/// <summary>
	/// 性別の文字列
	/// </summary>
	/// <param name="gender"></param>
	/// <returns></returns>
	public static string GetGenderText(int gender)
	{
		// Codes 0, 1, 2 and 100 are listed; 3 to 99 fall through to "?".
		switch (gender)
		{
			case 0:
				return TextGet.GetText(StringTableKeys.KEY.GENDER_NONE);
			case 1:
				return TextGet.GetText(StringTableKeys.KEY.GENDER_MAN);
			case 2:
				return TextGet.GetText(StringTableKeys.KEY.GENDER_WOMAN);
			case 100:
				return TextGet.GetText(StringTableKeys.KEY.GENDER_ANIMAL);
		}
		return "?";
	}

	/// <summary>
	/// 生態の文字列
	/// </summary>
	/// <param name="job"></param>
	/// <returns></returns>
	public static string GetJobText(int job)
	{
		// Job codes are 110, 120, 130, 140 and 210; 0 gives "?" here, while GetFilterJobText maps
		// 0 to its all-jobs key.
		switch (job)
		{
			case 110:
				return TextGet.GetText(StringTableKeys.KEY.JOB_HUNTER);
			case 120:
				return TextGet.GetText(StringTableKeys.KEY.JOB_MECHANIC);
			case 130:
				return TextGet.GetText(StringTableKeys.KEY.JOB_SOLDIER);
			case 140:
				return TextGet.GetText(StringTableKeys.KEY.JOB_TRADER);
			case 210:
				return TextGet.GetText(StringTableKeys.KEY.JOB_ANIMAL);
		}
		return "?";
	}

	/// <summary>
	/// 適正武器の種類文字列
	/// </summary>
	/// <param name="kind"></param>
	/// <returns></returns>
	public static string GetCharaWeaponKindText(int kind)
	{
		// Kinds 1 and 2 each have a key, 0 has its own none key, and any other value gives "?".
		switch (kind)
		{
			case 1:
				return TextGet.GetText(StringTableKeys.KEY.CHARACTER_WEAPON_KIND_COMBAT);
			case 2:
				return TextGet.GetText(StringTableKeys.KEY.CHARACTER_WEAPON_KIND_SHOOT);
			case 0:
				return TextGet.GetText(StringTableKeys.KEY.CHARACTER_WEAPON_KIND_NONE);
		}
		return "?";
	}

	/// <summary>
	/// 鎧の種類文字列（複数かもしれないので配列に変更）
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public static string GetCharaArmorTypeText(int type)
	{
		// If no flag matches, the list stays empty and string.Join returns an empty string, not
		// "?".
		List<string> list = new List<string>();

		if (EnumUtil.IsOnFlag(type, 1))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_HEAD));
		}

		if (EnumUtil.IsOnFlag(type, 2))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_UPPER));
		}

		// Checks run in the order 1, 2, 8, 4, 16, 64, 128, 32, 256, so when both match, the LOWER
		// name (8) comes before the ARM name (4) in the joined text.
		if (EnumUtil.IsOnFlag(type, 8))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_LOWER));
		}

		if (EnumUtil.IsOnFlag(type, 4))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_ARM));
		}

		if (EnumUtil.IsOnFlag(type, 16))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_LEG));
		}

		if (EnumUtil.IsOnFlag(type, 64))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_U_ACCESSORY));
		}

		if (EnumUtil.IsOnFlag(type, 128))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_L_ACCESSORY));
		}

		if (EnumUtil.IsOnFlag(type, 32))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_F_ACCESSORY));
		}

		if (EnumUtil.IsOnFlag(type, 256))
		{
			list.Add(TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_ARMOR_ETC));
		}

		// Names are joined with a full-width plus sign, so matches on 1 and 2 give the HEAD text,
		// ＋, then the UPPER text.
		return string.Join("＋", list.ToArray());
	}
	#endregion

	#region 戦車

	/// <summary>
	/// 戦車パーツの種類文字列
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public static string GetTankPartsTypeText(int type, int kind = 0)
	{
		switch (type)
		{
			case 1:
				// Type 1 is split further by kind 11, 12 or 13; any other kind, including the
				// default 0, breaks out of the switch and returns "?".
				if (kind == 11)
				{
					return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_MAIN);
				}
				if (kind == 12)
				{
					return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_SUB);
				}
				if (kind == 13)
				{
					return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_SE);
				}
				break;
			case 2:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_CUNIT);
			case 3:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_ENGINE);
			case 4:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_ACCESSORY);
			case 5:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_SPECIAL_BURRET);
			case 6:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_ETC);
		}
		return "?";
	}


	/// <summary>
	/// 戦車重量の種類文字列
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public static string GetTankBaseTypeText(int type)
	{
		// Only base types 1 to 3 are named.
		switch (type)
		{//Baseの種類
			case 1:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_CHASSIS);
			case 2:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_TURRET);
			case 3:
				return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_TANK_WHEEL);
		}
		return "?";
	}
	#endregion

	#region ツール

	/// <summary>
	/// ツール種類の文字列
	/// </summary>
	/// <param name="kind"></param>
	/// <returns></returns>
	public static string GetToolKindText(int kind)
	{
		// Kinds 1 to 7 map one-to-one; 0 and anything above 7 give "?".
		switch (kind)
		{
			case 1:
				return TextGet.GetText(StringTableKeys.KEY.TOOL_KIND_RECOVERY);
			case 2:
				return TextGet.GetText(StringTableKeys.KEY.TOOL_KIND_ATTACK);
			case 3:
				return TextGet.GetText(StringTableKeys.KEY.TOOL_KIND_ENHANCE);
			case 4:
				return TextGet.GetText(StringTableKeys.KEY.TOOL_KIND_DEVELOP);
			case 5:
				return TextGet.GetText(StringTableKeys.KEY.TOOL_KIND_MATERIAL);
			case 6:
				return TextGet.GetText(StringTableKeys.KEY.TOOL_KIND_INFORMATION);
			case 7:
				return TextGet.GetText(StringTableKeys.KEY.TOOL_KIND_ETC);
		}
		return "?";
	}
	#endregion

	#region フィルター

	/// <summary>
	/// 対象種別文字列（ユーザー、ハンター）
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	public static string GetTargetSideText(int target)
	{
		switch (target)
		{
			// The all-sides code is 10, not 0; 0 has a separate none key.
			case 10:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_SIDE_ALL);
			case 1:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_SIDE_ENEMY);
			case 2:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_SIDE_MIKATA);
			case 3:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_SIDE_OWN);
			case 0:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_SIDE_NONE);
		}
		return "?";
	}

	/// <summary>
	/// 対象の範囲文字列（単体、全体）
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	public static string GetTargetRangeText(int target)
	{
		switch (target)
		{
			// Here 3 is the all-range key, unlike GetTargetSideText, where 3 is the own side.
			case 1:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_RANGE_ONE);
			case 2:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_RANGE_GROUP);
			case 3:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_RANGE_ALL);
			case 0:
				return TextGet.GetText(StringTableKeys.KEY.TARGET_RANGE_NONE);
		}
		return "?";
	}

	/// <summary>
	/// フィルター 生態
	/// </summary>
	/// <param name="job"></param>
	/// <returns></returns>
	public static string GetFilterJobText(int job)
	{
		switch (job)
		{
			// 0 means all jobs in this filter list; the other codes match those of GetJobText.
			case 0:
				return TextGet.GetText(StringTableKeys.KEY.FILTER_JOB_ALL);
			case 110:
				return TextGet.GetText(StringTableKeys.KEY.FILTER_JOB_HUNTER);
			case 120:
				return TextGet.GetText(StringTableKeys.KEY.FILTER_JOB_MECHANIC);
			case 130:
				return TextGet.GetText(StringTableKeys.KEY.FILTER_JOB_SOLDIER);
			case 140:
				return TextGet.GetText(StringTableKeys.KEY.FILTER_JOB_TRADER);
			case 210:
				return TextGet.GetText(StringTableKeys.KEY.FILTER_JOB_ANIMAL);
		}
		return "?";
	}
	#endregion
}
