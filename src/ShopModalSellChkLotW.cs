/*
 * Confirmation modal for selling several items at once. Args adds one row per item to the grid,
 * sums the sale prices into a total with the shop type's money unit, and shows the warning when
 * any item has rarity 3 or above. OK runs the sell callback under an input blocker and loading
 * indicator, waits for its completion signal, then shows an alert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class ShopModalSellChkLotW : UIModalPassingDataForItemNum
{
	public UILabel totalG;
	public CategoryItemElementParts prefab;
	public UIGrid container;
	public GameObject message;
	
	public ItemPropertyUserWrapForSell<IItemPropertyUser>[] items;
	
	System.Action<Action> sellProcess;

    private bool m_bNeta = false;

    [HideInInspector]
    public ShopModalSellChkLotW Args(ItemPropertyUserWrapForSell<IItemPropertyUser>[] itemList, MLConstantEnum.SHOP_TYPE type, System.Action<Action> sellProcess, bool i_bNeta = false)
	{
        m_bNeta = i_bNeta;
		this.sellProcess = sellProcess;
		
		this.items = itemList;
		
		items
			.Select(e =>
			{
				CategoryItemElementParts cieParts = 
					NGUITools.AddChild(container.gameObject, prefab.gameObject).GetComponent<CategoryItemElementParts>();
				
				// Single-stock categories show no count text; any other category shows the count
				// followed by 個.
				cieParts.SetParam(e.item_property_user, (e.item_property.IsSingleStockCategory() ?
					string.Empty :
					e.num + "個"));
				
				return cieParts;
			})
			.Do((e) =>
			{
				container.AddChild(e.transform);
			});
		
		//総金額計算
		int totalGold = 0;
		// Each entry is priced through CalcItemSalePriceJustOne with its own count and the m_bNeta
		// flag passed to Args.
		items
			.Do(e =>
			{
                totalGold += AppUtility.CalcItemSalePriceJustOne(e.item_property.sale_price, e.num, m_bNeta);
			});
		
		this.totalG.text = totalGold.ToString() + AppUtility.GetMoneyUnit(type);
		
		// Runs after all rows exist, then resets the parent scroll view so it fits the new layout.
		container.Reposition();
		container.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		//message
		this.message.SetActive(items.Any(e => e.item_property.rarity >= 3));
		
		return this;
	}
	
	public override void CloseOk()
	{
		StartCoroutine(this.OnClickOkCoroutine());
	}
	
	IEnumerator<YieldInstruction> OnClickOkCoroutine()
	{
		InteractionBlocker.Start();
		MLLoading.Show(false);
		
		var gate = true;
		
		Action endProc = () =>
		{
			gate = false;
		};
		
		sellProcess(endProc);
		
		while(gate)
		{
			yield return null;
		}
		
		// base.CloseOk waits until this alert starts closing, so the lot modal stays open beneath
		// it.
		modal.manager.GetComponent<UIModalGeneralPurpose>().Alert(
			"売りました。", null, UIModalCallbackTiming.Default, UIModalGeneralPurposeFlags.Default
		).onCloseStarted.Add(new NGUIEventDelegate(() => {
			base.CloseOk ();
		}));
		MLLoading.Hide(false);
		InteractionBlocker.End();
	}
	
	public override void CloseCancel()
	{
		// A cancelled lot sale reports a count of 0.
		returnValue = 0;
		base.CloseCancel();
	}
}
