/// <summary>
/// Character class codes as mst_character_weapon.condition_class lists them ("110,130,120,140").
/// Constants rather than an enum, so ToString gives the code. The item class icons show them in
/// this order: SOL, APT, BUL, TAK (the four human classes in icon order) and HOP (animal).
/// </summary>
public static class ML_MST_character_classification_tID
{
	public const int SOL = 110;
	public const int APT = 130;
	public const int BUL = 120;
	public const int TAK = 140;
	public const int HOP = 210;
}
