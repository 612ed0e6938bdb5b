/// <summary>
/// Shop definitions.
/// </summary>
public static class ShopContents
{
	/// <summary>
	/// rental_status of a user tank.
	/// </summary>
	public enum RentalStatus
	{
		RENTAL = 1,
	}
}
