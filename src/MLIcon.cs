/// <summary>
/// Maps integer type and kind codes for character weapons, armour, tools, tank parts and skills to
/// icon name strings. Each method is a pure lookup on its arguments and shares no state with the
/// others. Codes with no mapping fall back to "iconBlank", except in GetSkillIcon, whose fallback
/// is "iSkill05".
/// </summary>
public static class MLIcon
{
	public static string GetCharaWeaponIcon(int type, int kind)
	{
		// Type 1 picks an icon by kind, and kinds outside 0–2 drop out of the switch to the blank
		// icon at the end. Type 2 ignores kind.
		if (type == 1)
		{
			switch (kind)
			{
			case 2:
				return "iArms05";
			case 1:
				return "iArms04";
			case 0:
				return "iArms06";
			}
		}
		else if (type == 2)
		{
			return "iArms07";
		}
		return "iconBlank";
	}

	public static string GetCharaArmorIcon(int type)
	{
		// The checks run in a fixed order and the first one that passes returns. That order, not
		// the size of the value, decides precedence: 8 is tested before 4, and 64 and 128 before
		// 32.
		if (EnumUtil.IsOnFlag(type, 1))
		{
			return "iEquipH02";
		}
		if (EnumUtil.IsOnFlag(type, 2))
		{
			return "iEquipH00";
		}
		if (EnumUtil.IsOnFlag(type, 8))
		{
			return "iEquipH01";
		}
		if (EnumUtil.IsOnFlag(type, 4))
		{
			return "iEquipH03";
		}
		if (EnumUtil.IsOnFlag(type, 16))
		{
			return "iEquipH04";
		}
		if (EnumUtil.IsOnFlag(type, 64))
		{
			return "iEquipH06";
		}
		if (EnumUtil.IsOnFlag(type, 128))
		{
			return "iEquipH07";
		}
		if (EnumUtil.IsOnFlag(type, 32))
		{
			return "iEquipH05";
		}
		if (EnumUtil.IsOnFlag(type, 256))
		{
			return "iEquipH08";
		}
		return "iconBlank";
	}

	public static string GetToolIcon(int type, int kind)
	{
		// Types 1 and 3 each have a default case, so any kind gets an icon. Type 4 maps only kinds
		// 3–7, and any other kind falls through to the blank icon.
		if (type != 1)
		{
			if (type == 2)
			{
				return "iItem06";
			}
			if (type == 3)
			{
				switch (kind)
				{
				case 2:
					return "iItem04";
				case 1:
					return "iItem03";
				default:
					return "iItem05";
				}
			}
			if (type == 4)
			{
				switch (kind)
				{
				case 3:
					return "iMats00";
				case 4:
					return "iMats01";
				case 6:
					return "iMats02";
				case 5:
					return "iMats04";
				case 7:
					return "iMats03";
				}
			}
		}
		else
		{
			switch (kind)
			{
			case 2:
				return "iItem01";
			case 1:
				return "iItem00";
			default:
				return "iItem02";
			}
		}
		return "iconBlank";
	}

	public static string GetTankBaseIcon(int type)
	{
		switch (type)
		{
		case 1:
			return "iEquipT00";
		case 2:
			return "iEquipT01";
		case 3:
			return "iEquipT02";
		default:
			return "iconBlank";
		}
	}

	public static string GetTankPartsIcon(int kind, bool is_fixed = false)
	{
		switch (kind)
		{
		case 11:
			// is_fixed switches kinds 11–13 to a separate set of icons. Every other kind ignores
			// it.
			return (!is_fixed) ? "iArms00" : "iArms08";
		case 12:
			return (!is_fixed) ? "iArms01" : "iArms09";
		case 13:
			return (!is_fixed) ? "iArms02" : "iArms10";
		case 21:
		// Kind 44 shares an icon with 21, not with the other kinds from 41 to 45.
		case 44:
			return "iEquipT03";
		case 31:
			return "iEquipT04";
		case 41:
		case 42:
		case 43:
		case 45:
			return "iEquipT05";
		// Kind 51 returns the same string as GetTankShellIcon, and kind 0 the same as
		// GetTankOtherIcon. Keep them in step if either changes.
		case 51:
			return "iArms03";
		case 0:
			return "iEquipT06";
		default:
			return "iconBlank";
		}
	}

	public static string GetTankShellIcon()
	{
		return "iArms03";
	}

	public static string GetTankOtherIcon()
	{
		return "iEquipT06";
	}

	public static string GetSkillIcon(int i_IconType)
	{
		// The result starts as "iSkill05", so any unmapped value and 6 yield the same icon.
		string result = "iSkill05";
		switch (i_IconType)
		{
		case 1:
			result = "iSkill00";
			break;
		case 2:
			result = "iSkill01";
			break;
		case 3:
			result = "iSkill02";
			break;
		case 4:
			result = "iSkill03";
			break;
		case 5:
			result = "iSkill04";
			break;
		case 6:
			result = "iSkill05";
			break;
		}
		return result;
	}

	public static string GetBlankIcon()
	{
		return "iconBlank";
	}
}
