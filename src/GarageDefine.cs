/// <summary>
/// Numbers the garage screens compare item fields with.
/// </summary>
public static class GarageDefine
{
	/// <summary>
	/// table_type of a user item (MLConstantEnum.TABLE_TYPE numbers).
	/// </summary>
	public static class USER_ITEM_TABLE_TYPE
	{
		public const int USER_CHARACTER_WEAPON = (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON;
		public const int USER_CHARACTER_ARMOR = (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR;
		public const int USER_TANK_BASE = (int)MLConstantEnum.TABLE_TYPE.TANK_BASE;
		public const int USER_TANK_PARTS = (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS;
	}

	/// <summary>
	/// type of a tank base that has weapon slots: chassis (main) and turret (sub).
	/// </summary>
	public static class USER_ITEM_TYPE
	{
		public const int MAIN = (int)MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS;
		public const int SUB = (int)MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET;
	}
}
