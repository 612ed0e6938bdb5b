/// <summary>
/// Panels of the party scene that other screens return to.
/// </summary>
public static class UIPanelManager
{
	public enum SINGLE_PANELS
	{
		PARTY_VIEW_UI = (int)MLPartyPanelManager.Panel_Kind.CharacterMakeMain,
	}
}
