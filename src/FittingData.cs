/*
 * Pairs a shop item with the panel to return to after fitting, and looks up the item's master data
 * on first request and keeps it.
 */
using UnityEngine;

public class FittingData  {

	public	string characterID ;
	private GameObject panel = null;
	private CategoryItemElementDataForShopBuyItem item = null;
	private NR_Base fittingItemData ;
	
	public FittingData( CategoryItemElementDataForShopBuyItem setItem, GameObject setReturnPanel )
	{
		item = setItem;
		panel = setReturnPanel;
		fittingItemData = null ;
		characterID = string.Empty ;
	}
	public GameObject returnPanel {
		get {
			return panel;
		}
	}
	public CategoryItemElementDataForShopBuyItem shopItem {
		get {
			return item;
		}
	}
	
	/// <summary>
	/// table_type chooses which master table is searched by item_id (1, 2, 3, 4 or 6); any other
	/// value gives null. A null result is not kept, so the lookup runs again on the next call.
	/// </summary>
	public NR_Base GetMaster( )
	{
		if( null != fittingItemData ) return fittingItemData ;
		int itemType = shopItem.mst_shop_item.type ;

		NR_Base fittingItemDataInner = null;
		string id = shopItem.mst_shop_item.item_id;
		switch(shopItem.itemProperty.table_type)
		{
		case 1://武器
			fittingItemDataInner = Global.param.master.GetMstCharacterWeaponData(id, true);
			break;
		case 2:
			fittingItemDataInner = Global.param.master.GetMstCharacterArmorData(id, true);
			break;
		case 3:
			fittingItemDataInner = Global.param.master.GetMstTankBaseData(id, true);
			break;
		case 4:
			fittingItemDataInner = Global.param.master.GetMstTankPartsData(id, true);
			break;
		case 6:
			fittingItemDataInner = Global.param.master.GetMstTankOtherData(id, true);
			break;
		}
		fittingItemData = fittingItemDataInner ;
		return fittingItemDataInner ;
	}
}
