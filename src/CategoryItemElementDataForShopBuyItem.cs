/// <summary>
/// Data for one shop item; it forwards select changes to the parent list's CategoryItemData.
/// </summary>
public class CategoryItemElementDataForShopBuyItem : CategoryItemElementData
{
	/// <summary>
	/// マスターデータ
	/// </summary>
	public NR_parts_mst_shop_item mst_shop_item;

	/// <summary>
	/// 親オブジェクト
	/// </summary>
	public CategoryItemListOfShopBuy parent;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="mst_shop_item"></param>
	/// <param name="parent"></param>
	public CategoryItemElementDataForShopBuyItem(NR_parts_mst_shop_item mst_shop_item, CategoryItemListOfShopBuy parent)
	{
		this.mst_shop_item = mst_shop_item;
		this.parent = parent;
	}

	public override IItemPropertyMaster itemProperty
	{
		get { return mst_shop_item.item_property; }
	}

	/// <summary>
	/// 表示を一度でもしたかどうか
	/// このオブジェクトが作られた時点ではfalse
	/// 
	/// CategoryItemElementDataForGrowPoraShopBuyItemで使用
	/// </summary>
	public bool saw { get; set; }

	/// <summary>
	/// シングル選択かどうか
	/// </summary>
	public override bool singleSelect
	{
		get
		{
			// Follows the list's current mode, so rows redraw the right way after a mode change.
			return this.parent.data.singleSelect;
		}
	}

	/// <summary>
	/// 親に通知する
	/// </summary>
	/// <returns>The select change to parent.</returns>
	protected override bool NoticeSelectChangeToParent()
	{
		// The buttons are redrawn only when the parent accepted the change; a refused change
		// leaves them as they are.
		var changeable = this.parent.data.Selected(this);

		if (changeable)
		{
			parent.RefleshButton();
		}
		return changeable;
	}

	/// <summary>
	/// ショップの種別
	/// </summary>
	/// <value>The type of the shop.</value>
	public MLConstantEnum.SHOP_TYPE shopType { get { return parent.type; } }

	/// <summary>
	/// 購入可能な個数等
	/// </summary>
	public bool canBuyOne { get { return this.mst_shop_item.canBuyOne; } }
}
