/// <summary>
/// Shared values of the bar scene.
/// </summary>
public static class ConstValue
{
	/// <summary>
	/// is_protect of a user item.
	/// </summary>
	public enum LOCK_STATE
	{
		OFF = 0,
		ON = 1,
	}

	/// <summary>
	/// Bar scene panels by index (BarScene.Panel_Kind).
	/// </summary>
	public enum MAIN_PANEL
	{
		VIEW = (int)BarScene.Panel_Kind.BarTop,
		TALK_NPC = (int)BarScene.Panel_Kind.Talk,
		TALK_SELECT = (int)BarScene.Panel_Kind.talk_Select,
	}
}
