/// <summary>
/// Panel indexes of the salon scene used by the list tools (SalonScene.Panel_Kind numbers).
/// </summary>
public static class ePanelID
{
	public const int PlayerStatus_1 = (int)SalonScene.Panel_Kind.HumanStatus;
}
