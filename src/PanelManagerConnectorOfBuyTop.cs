/*
 * Runs the buy shop's top panel. On start it points the item list at ShopScene.campId, registers
 * _refleshItemInfo as its display callback, steps through the list's Initialize coroutine, zeroes
 * the have/equip labels and writes the gold label. On end it steps through the list's Finalizer
 * coroutine.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelManagerConnectorOfBuyTop : PanelManagerConnectorForCoroutine
{
	public CategoryItemListOfShopBuy itemList;
	
	[Header("Info")]
	public UILabel gold;
	
	public UILabel have;
	public UILabel equip;
	
	
	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		itemList.traderCampId = ShopScene.campId;
		// Assigned before Initialize runs, so the list already holds the callback while it
		// initializes.
		itemList.refleshDisplayAC = _refleshItemInfo;
		
		var itr = itemList.Initialize();
		while(itr.MoveNext())
		{
			yield return itr.Current;
		}
		
		ResetItemInfo();
		
		RefleshInfo();
	}
	
	protected override IEnumerator<YieldInstruction> UIPanelControlerEnd()
	{
		var itr = itemList.Finalizer();
		while(itr.MoveNext())
		{
			yield return itr.Current;
		}
	}
	
	public void RefleshInfo()
	{
		AppUtility.SetGoldToLabel(gold);
	}
	
	void _refleshItemInfo(string i_ItemId)
	{
		// Null and empty ids both mean nothing is selected, so both counts fall back to "0".
		if ((i_ItemId == null) || (i_ItemId == string.Empty)) {
			ResetItemInfo ();
		} else {
			// Key fills the have label and Value the equip label.
			var info = AppUtility.GetUserItemHaveAndEquipNumber (i_ItemId);

			this.have.text = info.Key.ToString ();
			this.equip.text = info.Value.ToString ();
		}
	}
	
	public void ResetItemInfo()
	{
		this.have.text = "0";
		this.equip.text = "0";
	}
}
