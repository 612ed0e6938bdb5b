/// <summary>
/// Item category tabs of the garage lists; the numbers are the shop categories
/// (IItemPropertyExtensions.GetShopCategory).
/// </summary>
public static class GarageTabParam
{
	public const int Category_User_Charactor_Weapon = 1;
	public const int Category_User_Animal = 2;
	public const int Category_User_Tank_Base = 3;
}
