/// <summary>
/// Server error codes the client tests by name.
/// </summary>
public static class ConstantError
{
	public enum CODE
	{
		// 販売期間外. Not in MLErrorCode's list; -500037 is the free code between its neighbours
		// there (-500036, -500038), and the server stand-in must answer with the same number.
		OUTSIDE_SHOP_ITEM_PERIOD	= -500037,
	}
}
