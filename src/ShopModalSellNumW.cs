/*
 * Quantity picker for selling an item, built on SelectNumW. Args passes the wrapper's count as
 * both SetBarValue arguments and labels the row with selectNumberMax. UpdateText recomputes the
 * quantity and total labels and mirrors the quantity into any UIModalPassingDataForItemNum on the
 * same object. OpenSellModal hands the current quantity and total text to a ShopModalSellChkW.
 */
using System;
using UnityEngine;
using UniLinq;

public class ShopModalSellNumW : SelectNumW
{
	//引数で渡すもの
	public CategoryItemElementParts parts;
	
	public UILabel selectNumberLabel;
	
	public UILabel totalGLabel;
	
	[Header("Prefab")]
	public ShopModalSellChkW sellChk;
	
	ItemPropertyUserWrapForSell<IItemPropertyUser> itemPropertyUser;
	
	MLConstantEnum.SHOP_TYPE type;
	
	System.Action<Action, int> sellProcess;

    private bool m_bNeta = false;

    [HideInInspector]
    public ShopModalSellNumW Args(ItemPropertyUserWrapForSell<IItemPropertyUser> itemPropertyUserWrap, MLConstantEnum.SHOP_TYPE type, System.Action<Action, int> sellProcess, bool i_bNeta = false)
    {
        m_bNeta = i_bNeta;

		this.itemPropertyUser = itemPropertyUserWrap;
		
		this.type = type;
		
		this.sellProcess = sellProcess;
		
		this.SetBarValue(itemPropertyUserWrap.num, itemPropertyUserWrap.num);
		
		// Read after SetBarValue, so it reflects the value just set.
		this.parts.SetParam(itemPropertyUserWrap.item_property_user, "所持数 " + this.selectNumberMax + "個");
		
		return this;
	}
	
	protected override void UpdateText()
    {
		this.selectNumberLabel.text = this.selectNumber.ToString() + "個";
		
		var totalCreditValue = 0;
        totalCreditValue = AppUtility.CalcItemSalePriceJustOne(this.itemPropertyUser.item_property.sale_price, this.selectNumber, m_bNeta);
        this.totalGLabel.text = totalCreditValue + AppUtility.GetMoneyUnit (type);
		
		// Only set when that component exists; otherwise the quantity is kept only here.
		var self = this.gameObject.GetComponent<UIModalPassingDataForItemNum>();
		if(self != null)
		{
			self.ret = this.selectNumber;
		}
	}
	
	public void OpenSellModal()
	{
		// The check modal gets the label text as its price, so both show the same string; this
		// picker closes whatever result it returns.
		this.modal.manager.Open<ShopModalSellChkW>(this.sellChk)
			.Args(this.itemPropertyUser.item_property_user, this.selectNumber, this.totalGLabel.text, this.sellProcess)
			.Callback((_) => { this.modal.Close(); });
	}
}
