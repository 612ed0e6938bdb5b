/// <summary>
/// Shared definitions of the garage and bar screens.
/// </summary>
public static class Def
{
	/// <summary>
	/// Item filter tabs; the numbers are the shop categories (IItemPropertyExtensions.GetShopCategory).
	/// </summary>
	public enum FILTER_CATEGORY
	{
		CHARACTER = 1,
		ANIMAL = 2,
		TANK = 3,
		SOFT = 4,
		NPC = 5,
		AVATAR = 6,
	}

	/// <summary>
	/// Garage sub panels by their index in MLGaragePanelManager.
	/// </summary>
	public enum SCENE_MENU_SUBPANEL
	{
		Garage_top = (int)MLGaragePanelManager.Panel_Kind.Top,
		trade_top_porting = (int)MLGaragePanelManager.Panel_Kind.PortingTop,
		trade_detail = (int)MLGaragePanelManager.Panel_Kind.PortingDetail,
		trade_selected_porting = (int)MLGaragePanelManager.Panel_Kind.PortingSelectItem,
		trade_porting_wait = (int)MLGaragePanelManager.Panel_Kind.PortingFinish,
	}

	/// <summary>
	/// Talk master types (mst_talk.type), as MLConstantEnum.TALK_TYPE numbers them.
	/// </summary>
	public static class MASTERTALK
	{
		public const int RAMDOM = (int)MLConstantEnum.TALK_TYPE.RANDOM;
		public const int ODAIJIN_PINE1 = (int)MLConstantEnum.TALK_TYPE.ODAIGIN_HIGH;
		public const int ODAIJIN_BAMBOOS2 = (int)MLConstantEnum.TALK_TYPE.ODAIGIN_MIDDLE;
		public const int ODAIJIN_PLUM3 = (int)MLConstantEnum.TALK_TYPE.ODAIGIN_LOW;
	}

	/// <summary>
	/// Character armour types (MLConstantEnum.ITEM_TYPE_ARMOR); BODY is the whole-body armour.
	/// </summary>
	public enum KIND_CA
	{
		BODY = (int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LOWER_LEG,
	}
}
