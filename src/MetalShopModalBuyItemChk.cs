/*
 * Confirms a shop purchase paid in metal tickets. Args fills the ticket balance, item name, price,
 * rarity and icon. OnClickYes runs a coroutine that sends the buy request when the balance covers
 * the fixed price. On success the user data is replaced from the response, and the modal closes
 * with a true result after a completion alert. Otherwise a not-enough-tickets modal opens; it
 * refreshes the balance label if it returns true and closes this modal if it returns false.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;

using UnityEngine;

public class MetalShopModalBuyItemChk : UIModalPassingData<bool>
{
	public UILabel haveTickets;
	public UILabel itemName;
	public UILabel itemPrice;
	public UISprite rarity;
	public UISprite icon;

	private CategoryItemElementDataForShopBuyItem item;
	
	[Header( "Prefab" )]
	public NotEnoughMetalTicketsModal notEnoughMTPerfab;
	
	public MetalShopModalBuyItemChk Args( CategoryItemElementDataForShopBuyItem item )
	{
		this.item = item;
		haveTickets.text = Global.param.user.user_param.int_mt_all.ToString();
		itemName.text = AppUtility.GetIItemPropertyMaster( item.mst_shop_item.item_id ).GetNameForDisplay();
		itemPrice.text = item.mst_shop_item.fix_price.ToString();
		rarity.spriteName =((IItemPropertyMaster)item.mst_shop_item).GetRaritySpriteName();

		// A null, empty or iconBlank icon_file falls back to the item's icon.
		if (item.mst_shop_item.icon_file != null && string.Empty != item.mst_shop_item.icon_file && "iconBlank" != item.mst_shop_item.icon_file)
		{
			icon.spriteName = item.mst_shop_item.icon_file;
		}
		else
		{
			icon.spriteName = item.mst_shop_item.icon;
		}
		return this;
	}
	
	public void OnClickYes()
	{
		StartCoroutine( this.OnClickYesCoroutine() );
	}
	
	public void OnClickNo()
	{
		this.returnValue = false;
		this.modal.Close();
	}
	
	private IEnumerator<YieldInstruction> OnClickYesCoroutine()
	{
		// The result starts false so that any early exit or failure leaves the modal reporting no
		// purchase.
		this.returnValue = false;
		
		if ( this.item == null ) yield break;
		
		bool success = false; // 購入成否判定 初期化
		
		// メタルチケットの所持数が足りているか確認
		if ( Global.param.user.user_param.int_mt_all >= this.item.mst_shop_item.fix_price )
		{
			// ショップアイテム購入
			NReq_shop_buy_shop_item req = new NReq_shop_buy_shop_item();
			req.start( this.item.mst_shop_item.shop_item_id, 1, 0, this.item.mst_shop_item.fix_price, 0 );
			InteractionBlocker.Start();
			MLLoading.Show();
			// Polls once per frame until the request completes, with input blocked and the loading
			// indicator shown.
			while( !req.isDone() )
			{
				yield return null;
			}
			MLLoading.Hide();
			InteractionBlocker.End();

			NReq_shop_buy_shop_item.ResponseData res = req.getResponseData();

			// A sale-period error counts as a failure, which leads to the not-enough-tickets modal
			// just like a short balance does.
			if ( res.header.error_code == ( int )global::ConstantError.CODE.OUTSIDE_SHOP_ITEM_PERIOD ) {
				// 失敗：販売期間外
				success = false;
			}
			else
			{
				VoiceUtility.PlayMetalShopItemBuyVoice();

				// エラーチェック
				ErrorCheck.ResponceErrorCheck( res.header, true );
				
				// レスポンス格納
				Global.param.user.SetUserParam( res.user_param );
				Global.param.user.SetUserDetail( res.user_detail );
				Global.param.user.SetUserGetItemList( res.user_get_item );
				Global.param.user.SetUserItems( res );
				success = true;
			}

		}
		
		if ( success )
		{
			// 購入成功
			this.returnValue = true;
			this.modal.manager.GetComponent<UIModalGeneralPurpose>().Alert( "アイテムの購入が完了しました。", null, UIModalCallbackTiming.Default, UIModalGeneralPurposeFlags.Default, null ).onCloseStarted.AddOnce( () => {
				this.modal.Close();
			} );
		}
		else
		{
			VoiceUtility.PlayMetalShopMTShortVoice();
			// 購入失敗
			this.modal.manager.Open<NotEnoughMetalTicketsModal>( notEnoughMTPerfab ).Args().Callback( ( bool ret ) => {
				if ( ret == true ) {
					haveTickets.text = Global.param.user.user_param.int_mt_all.ToString();
				} else {
					this.modal.Close();
				}
			} );
		}
	}
}
