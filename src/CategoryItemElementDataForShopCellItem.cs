/// <summary>
/// Wraps one sellable user item for a shop-sell list cell, reading its master property from the
/// user item and its single-select mode from the parent list's data.
/// </summary>
public class CategoryItemElementDataForShopCellItem : CategoryItemElementData
{
	public ItemPropertyUserWrapForSell<IItemPropertyUser> itemUserPropertyWrap;
	public IItemPropertyUser itemUserProperty;
	public CategoryItemListOfShopSell parent;

	public CategoryItemElementDataForShopCellItem( ItemPropertyUserWrapForSell<IItemPropertyUser> mst_shop_item, CategoryItemListOfShopSell parent )
	{
		itemUserPropertyWrap = mst_shop_item;
		itemUserProperty = mst_shop_item.item_property_user;
		this.parent = parent;
	}

	public override IItemPropertyMaster itemProperty {
		get {
			return itemUserProperty.property_master;
		}
	}

	public override bool singleSelect {
		get {
			return parent.data.singleSelect;
		}
	}

	protected override bool NoticeSelectChangeToParent ()
	{
		// The parent's data decides whether the change is accepted, and the button refresh runs
		// only then.
		var ret =  parent.data.Selected( this );
		if( ret == true )
			parent.RefleshButton();
		return ret;
	}
}
