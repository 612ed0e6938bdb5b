/*
 * Shop purchase modals. ShopModalBuyNumW lets the player pick a quantity with buttons or a slider
 * and opens ShopModalBuyChkW to confirm. The confirm modal sends the buy request; on success it
 * stores the returned user data, refreshes the item list and closes modals. SelectNumW holds the
 * shared quantity-slider logic and returns the chosen number as the modal's value.
 * ShopModalFullServiceBulletsNumW uses it to choose how many bullets to refill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class ShopModalBuyChkW : UIModalPassingData< bool >
{
	public UISprite icon;
	public UISprite rarity;
	public UILabel itemName;
	public UILabel itemNumber;
	public UILabel itemValue;
	public UILabel enhance;
	public UILabel totalValue;

	private CategoryItemElementDataForShopBuyItem item;
	private int buyItemNum;

	private bool m_bReturn;

	public ShopModalBuyChkW Args( CategoryItemElementDataForShopBuyItem item, int num )
	{
		buyItemNum = num;
		this.item = item;

		NR_parts_mst_shop_item mst_shop_item = item.mst_shop_item;

		icon.spriteName = item.itemProperty.icon;
		rarity.spriteName = mst_shop_item.GetRaritySpriteName();
		itemName.text = AppUtility.GetIItemPropertyMaster( mst_shop_item.item_id ).GetNameForDisplay();
		itemNumber.text = num.ToString() + "個";
		// The count label is shown only for two or more items.
		itemNumber.enabled = num >= 2;

		// Helper-point items show the unit price and the total separately: price 30 and num 4 give
		// 30 and 120. Other shop types put the total in itemValue and leave totalValue as it was.
		if( item.mst_shop_item.shop_type == MLConstantEnum.SHOP_TYPE.HELPER_POINT ) {
			itemValue.text = mst_shop_item.fix_price + AppUtility.GetMoneyUnit( item.mst_shop_item.shop_type );
			totalValue.text = ( num * mst_shop_item.fix_price ) + AppUtility.GetMoneyUnit( item.mst_shop_item.shop_type );
		} else {
			itemValue.text = ( num * mst_shop_item.fix_price ) + AppUtility.GetMoneyUnit( item.mst_shop_item.shop_type );
		}

		enhance.alpha = 0f;

		return this;
	}

	public void OnClickYes()
	{
		StartCoroutine( OnClickYesCoroutine() );
	}

	/// <summary>
	/// Blocks input and shows loading, then sends the total in the price field matching the shop
	/// type only. For example, a G item priced 100 bought 3 times sends 300 gold and 0 for the
	/// others. The loop yields each frame until the response callback clears bWait.
	/// </summary>
	private IEnumerator< UnityEngine.YieldInstruction > OnClickYesCoroutine() {

		if( item != null ) {

			InteractionBlocker.Start();
			MLLoading.Show();
			bool bWait = true;
			int goldPrice = 0;
			int mtPrice = 0;
			int hpPrice = 0;

			switch( item.mst_shop_item.shop_type ) {
			case MLConstantEnum.SHOP_TYPE.G:		goldPrice = item.mst_shop_item.fix_price * buyItemNum;	break;
			case MLConstantEnum.SHOP_TYPE.MT:		mtPrice = item.mst_shop_item.fix_price * buyItemNum;	break;
			case MLConstantEnum.SHOP_TYPE.HELPER_POINT:	hpPrice = item.mst_shop_item.fix_price * buyItemNum;	break;
			}

			var req = new NReq_shop_buy_shop_item();
			req.start( item.mst_shop_item.shop_item_id,
				buyItemNum,
				goldPrice,
				mtPrice,
				hpPrice,
				( NReq_shop_buy_shop_item.ResponseData res ) =>
			{
				if( !ErrorCheck.ResponceErrorCheck( res.header ) )
				{
					// The purchase voice plays only in ShopScene and only when it is not the
					// trader shop.
					if( !ShopScene.isTraderShop
					 && Application.loadedLevelName == "ShopScene" )
					{
						VoiceUtility.PlayShopBuyVoice();
					}

					// Stores the new user state from the response before the list below is
					// refreshed from it.
					Global.param.user.SetUserParam( res.user_param );
					Global.param.user.SetUserDetail( res.user_detail );
					Global.param.user.SetUserGetItemList( res.user_get_item );
					Global.param.user.SetUserItems( res );

					bWait = false;
				}
			});

			while( bWait ) {
				yield return null;
			}

			MLLoading.Hide();
			InteractionBlocker.End();

			// Deselects every entry and redraws the shop list so it reflects the purchase.
			item.parent.data.AllNonSelected();
			item.parent.RefleshAll();
		}

		returnValue = true;
		// returnValue is set before closing so the callback receives true. Then the first two
		// non-null entries in the manager's modal list are closed.
		modal.manager.modals.NotNull().Take( 2 ).Do( e => {
			e.Close();}
		);

		yield break;
	}

	public void OnClickNo()
	{
		returnValue = false;
		modal.Close();
	}

	public override bool Return()
	{
		return returnValue;
	}
}

public class ShopModalBuyNumW : UIModalPassingData
{
	public UISprite icon;
	public UISprite rarity;
	public UILabel itemName;
	public UILabel itemNumber;
	public UILabel enhance;
	public UILabel selectNumberLabel;
	public UILabel totalGLabel;
	public UISlider bar;

	[Header( "Prefab" )]
	public ShopModalBuyChkW buyChkW;

	public MoneyType moneyType = MoneyType.Gold;

	private int selectNumberMax;
	private int selectNumber;
	private CategoryItemElementDataForShopBuyItem item;

	public enum MoneyType
	{
		Gold = 1,
		Mt = 2,
		HelperPoint = 3,
	}

	[HideInInspector]
	public void Args( CategoryItemElementDataForShopBuyItem item )
	{
		this.item = item;

		NR_parts_mst_shop_item mst_shop_item = item.mst_shop_item;

		// The maximum comes from GetMaxBuyNum, and the selection always starts at 1.
		selectNumberMax = item.mst_shop_item.GetMaxBuyNum();
		selectNumber = 1;
		rarity.spriteName = mst_shop_item.GetRaritySpriteName();
		icon.spriteName = mst_shop_item.icon;
		itemName.text = AppUtility.GetIItemPropertyMaster( mst_shop_item.item_id ).GetNameForDisplay();
		// itemNumber shows the unit price with the item's money unit; the total goes to
		// totalGLabel.
		itemNumber.text = mst_shop_item.fix_price + mst_shop_item.GetMoneyUnit();
		enhance.alpha = 0f;

		UpdateBar();
		UpdateText();
	}

	public void OnClickAdd()
	{
		// Add and Sub keep the count between 1 and selectNumberMax.
		if( selectNumber < selectNumberMax )
			selectNumber += 1;

		UpdateBar();
		UpdateText();
	}

	public void OnClickSub()
	{
		if( selectNumber > 1 )
			selectNumber -= 1;

		UpdateBar();
		UpdateText();
	}

	public void OnValue()
	{
		// Maps the slider to a count with a = 2*max-1 and n = (int)((a*value + 2/a)/2)+1. For max
		// 5: a = 9, value 0 gives 1, value 0.5 gives 3, value 1 gives 5.
		int a = ( selectNumberMax * 2 - 1 );
		selectNumber = (int)( ( ( a ) * bar.value + 2.0f / ( a ) ) / 2 ) + 1;

		// With max 1, a is 1 and value 1 would give (1+2)/2, which truncates to 1, plus 1 = 2. So
		// the bar and count are forced back to 1.
		if( selectNumberMax == 1 ) {
			bar.value = 0f;
			selectNumber = 1;
		}

		UpdateText();
	}

	private void UpdateBar()
	{
		// This is the inverse of OnValue: 3 of 5 gives 0.5, and a max of 1 or less pins the bar at
		// 0.
		bar.value = selectNumberMax > 1 ? (float)( selectNumber - 1 ) / (float)( selectNumberMax - 1 ) : 0f;
	}

	private void UpdateText()
	{
		selectNumberLabel.text = selectNumber.ToString() + "個";

		if( item != null )
		{
			// The total's unit comes from the moneyType field, not from the item's shop type.
			totalGLabel.text = ( item.mst_shop_item.fix_price * selectNumber ) + AppUtility.GetMoneyUnit( (int)moneyType );
		}

		// If a UIModalPassingDataForItemNum sits on the same object, the count is copied into its
		// ret.
		var itemNum = gameObject.GetComponent< UIModalPassingDataForItemNum >();
		if( itemNum != null )
		{
			itemNum.ret = selectNumber;
		}
	}

	public void OpenBuyModal()
	{
		System.Action<bool, string> callback = ( bool b, string message ) =>
		{
			if( b )
			{
				if( this.moneyType == MoneyType.HelperPoint ) {
					VoiceUtility.PlayExchangeCompVoice();
				}
				modal.manager.GetComponent< UIModalGeneralPurpose >().Alert( message,
				null );
			}
		};

		if( item != null ) {
			// Only helper-point purchases attach a callback, which plays the exchange voice and
			// shows a completion alert on true. Other types open the confirmation without a
			// callback.
			if( this.moneyType == MoneyType.HelperPoint ) {
				modal.manager.Open< ShopModalBuyChkW >( buyChkW )
					.Args( item, selectNumber )
					.Callback( ( b ) => {
					if( b ) {
						if( this.moneyType == MoneyType.HelperPoint ) {
							VoiceUtility.PlayExchangeCompVoice();
						}
						modal.manager.GetComponent< UIModalGeneralPurpose >().Alert( "アイテムの交換が完了しました" );
					}
				} );
			}
			else {
				modal.manager.Open< ShopModalBuyChkW >( buyChkW )
					.Args( item, selectNumber );
			}
		}
	}
}


/// <summary>
/// 補填
/// </summary>
public class ShopModalFullServiceBulletsNumW : SelectNumW
{
	public FullServiceListElement partsElement;
	public UILabel selectNumberLabel;
	public UILabel totalGLabel;

	NR_parts_user_tank_parts parts;

	[HideInInspector]
	public ShopModalFullServiceBulletsNumW Args( NR_parts_user_tank_parts parts )
	{
		this.parts = parts;
		// diff is the missing bullet count, so 20 of 50 gives 30. It is used as both the start
		// value and the maximum, so the default is a full refill.
		int diff = parts.bullet_num_max - parts.bullet_num;
		partsElement.SetParam( this.parts, diff );
		SetBarValue( diff, diff );
		return this;
	}

	protected override void UpdateText()
	{
		selectNumberLabel.text = selectNumber.ToString() + "個";
		// Each bullet costs a fixed 5 G, so 30 bullets show 150G.
		totalGLabel.text = ( 5 * selectNumber ) + "G";
	}
}

/// <summary>
/// Shared quantity slider for item-number modals. Subclasses call SetBarValue, and after every
/// change the bar, the subclass text and returnValue are kept in step.
/// </summary>
public abstract class SelectNumW : UIModalPassingDataForItemNum
{
	public UISlider bar;
	protected int selectNumberMax;
	protected int selectNumber;

	/// <summary>
	/// The count and maximum are set before the three updates, because each update reads them.
	/// </summary>
	protected void SetBarValue( int current, int max ) {
		selectNumber = current;
		selectNumberMax = max;
		UpdateBar();
		UpdateText();
		UpdateReturnValue();
	}
	public void OnClickAdd()
	{
		if( selectNumber < selectNumberMax )
			selectNumber += 1;

		UpdateBar();
		UpdateText();
		UpdateReturnValue();
	}

	public void OnClickSub()
	{
		if( selectNumber > 1 )
			selectNumber -= 1;

		UpdateBar();
		UpdateText();
		UpdateReturnValue();
	}

	public void OnValue()
	{
		int a = ( selectNumberMax * 2 - 1 );
		// Uses the same slider-to-count mapping as ShopModalBuyNumW.OnValue, so for max 5 a value
		// of 0.5 gives 3.
		selectNumber = (int)( ( ( a ) * bar.value + 2.0f / ( a ) ) / 2 ) + 1;

		if( selectNumberMax == 1 ) {
			bar.value = 0f;
			selectNumber = 1;
		}

		UpdateText();
		UpdateReturnValue();
	}

	protected void UpdateBar()
	{
		// For example, 1 of 10 gives 0 and 10 of 10 gives 1. Only a max of exactly 1 pins the bar
		// at 0.
		bar.value = selectNumberMax != 1 ? (float)( selectNumber - 1 ) / (float)( selectNumberMax - 1 ) : 0f;
	}
	protected void UpdateReturnValue()
	{
		// returnValue is what the modal passes back, and it equals selectNumber after every
		// change.
		returnValue = selectNumber;
	}

	protected abstract void UpdateText();
}
