/// <summary>
/// Shared tool definitions.
/// </summary>
public static class CommonTool
{
	/// <summary>
	/// Item strength (rarity) as stored in the masters' rarity field, 1 upwards.
	/// </summary>
	public enum STRENGTH_TYPE
	{
	}
}
