/// <summary>
/// Constants shared by the master data classes.
/// </summary>
public static class CommonConstant
{
	/// <summary>
	/// Attribute codes of bonus_attr_1/bonus_attr_2 (same numbers as MLConstantEnum.ATTRIBUTE).
	/// </summary>
	public enum ELEMENTTYPE
	{
		N = 1,		// normal
		F = 2,		// fire
		C = 3,		// cold
		E = 4,		// electric
		L = 5,		// laser
		SHOCK = 6,	// sonic
		WIND = 7,	// air
		WATER = 8,
	}

	/// <summary>
	/// Master table numbers (same numbers as MLConstantEnum.TABLE_TYPE).
	/// </summary>
	public enum TABLE_TYPE
	{
		PARTS_MST_TANK_PARTS = 4,
	}
}
