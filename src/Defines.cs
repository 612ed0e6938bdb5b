/// <summary>
/// Garage dismantle panels by index (MLGaragePanelManager.Panel_Kind).
/// </summary>
public static class Defines
{
	/// <summary>
	/// Each value is cast from its Panel_Kind member, so these indexes follow that enum's
	/// numbering. Being const, they are fixed into the calling code when it compiles, so a change
	/// to Panel_Kind reaches callers only once they are rebuilt.
	/// </summary>
	public const int ePanelIndex_GarageDismantleLine = (int)MLGaragePanelManager.Panel_Kind.DismantleLine;
	public const int ePanelIndex_GarageDismantleTop = (int)MLGaragePanelManager.Panel_Kind.DismantleTop;
	public const int ePanelIndex_GarageDismantleSelect = (int)MLGaragePanelManager.Panel_Kind.DismantleSelectItem;
	public const int ePanelIndex_GarageDismantlWorking = (int)MLGaragePanelManager.Panel_Kind.DismantleWorking;
	public const int ePanelIndex_GarageDismantleResult = (int)MLGaragePanelManager.Panel_Kind.DismantleFinish;
}
