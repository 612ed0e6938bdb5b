/// <summary>
/// Labels of master data values used by the present box.
/// </summary>
public static class MasterDataDefineLabel
{
	/// <summary>
	/// Present kinds as the server numbers them in presents/get_present (type) and
	/// presents_by_type; ALL is 0, the kinds 1 to 10 follow MLConstantEnum.ITEM_CATEGORY.
	/// </summary>
	public enum IconKindType
	{
		ALL = 0,
		CHARACTER_WEAPON = 1,
		ANIMAL_WEAPON = 2,
		TANK_EQUIPMENT = 3,
		CHARACTER_TOOL = 4,
		TANK_TOOL = 5,
		MATERIAL = 6,
		GOLD = 7,
		HELPER_PT = 8,
		METAL_TICKET = 9,
		OTHER = 10,
	}

	/// <summary>
	/// Sort button states as the sort modal reads them.
	/// </summary>
	public enum BtnCondition
	{
		NO_PRESENT = 0,		// 不活性
		HAVE_PRESENT = 1,	// 活性・非選択
		SELECTED = 2,		// 活性・選択中
	}
}
