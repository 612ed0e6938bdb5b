/// <summary>
/// Definitions of the item detail modal.
/// </summary>
public static class ML_UIModalItemDetailPack
{
	/// <summary>
	/// Result the item detail modal passes to its callback.
	/// </summary>
	public enum BUTTON
	{
		YES = 0,		// 購入
		FITTING = 1,	// 着装
		YES_GROW = 2,
	}
}
