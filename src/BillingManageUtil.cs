/*
 * Runs an in-app purchase, or a recovery of unconsumed purchases, as a step machine advanced in
 * Update by polling BillingEventUtil and by server request callbacks. StartBuyItem picks the mode
 * and starts at the billing-support check. The plugin inventory is then queried: a leftover
 * purchase is verified with the server and consumed, and the inventory is queried again. With
 * nothing left over, BUY_ITEM mode gets a server transaction, starts the purchase, verifies and
 * consumes it. setProductIdList must supply the ticket list first, and the component must stay
 * enabled, because OnEnable is what routes plugin events into BillingEventUtil.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UniLinq;

/// <summary>
/// アイテムの購入処理を行うクラス
/// </summary>
public class BillingManageUtil : MonoBehaviour {
	
	/// <summary>
	/// BUY_ITEM is chosen when StartBuyItem gets a product id. RECEIPT_CHECK is chosen when it gets
	/// none, or later, once a leftover purchase is found.
	/// </summary>
	enum BOOT_MODE {
		BUY_ITEM,
		RECEIPT_CHECK
	};
	/// <summary>
	/// The WAIT steps do nothing in Update; they move on only when a polled status changes or a
	/// request callback assigns m_step.
	/// </summary>
	enum STEP {
		NULL = 0,
		CHECK_BILLING_SUPPORT,
		GET_START_TRANSACTION,
		GET_WAIT_TRANSACTION,
		GET_COSUMED_DATA,
		WAIT_GET_COSUMED_DATA,
		PAYMENT,
		PAYMENT_WAIT,
		PAYMENT_SUCCESS,
		WAIT_SERVER_VERIFICATION,
		EXEC_COSUMED_DATA,
		WAIT_EXEC_COSUMED_DATA,
		ERROR,
		CANCEL
	};

	BOOT_MODE m_mode;

	// 購入したいアイテムのID
	// Base64でエンコードされた状態で保持する
	string m_productIdBase64;
	/// <summary>
	/// Held as Base64 of the UTF-8 bytes and decoded on each read; for example, "abc" is stored as
	/// "YWJj".
	/// </summary>
	string productId {
		get {
			return m_productIdBase64 != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (this.m_productIdBase64)) : null;
		}
		set {
			this.m_productIdBase64 = (value != null) ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
		}
	}
	
	// サーバで払い出した一時的なチケットキー
	// Base64でエンコードされた状態で保持する
	string m_transactionIdBase64;
	/// <summary>
	/// Set from the prepare-purchase response and sent as the purchase's developer payload. It is
	/// later parsed with Convert.ToInt64 for the complete-purchase request.
	/// </summary>
	string transactionId {
		get {
			return m_transactionIdBase64 != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (m_transactionIdBase64)) : null;
		}
		set {
			m_transactionIdBase64 = (value != null) ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
		}
	}

	// Base64でエンコードされた現在の通貨のタイプ
	string m_currencyBase64 = Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes("JPY"));
	/// <summary>
	/// Passed with the server's price to the Adjust revenue call.
	/// </summary>
	string currency {
		get {
			return m_currencyBase64 != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(this.m_currencyBase64)) : null;
		}
		set {
			this.m_currencyBase64 = (value != null) ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
		}
	}

	/// <summary>
	/// 処理完了
	/// </summary>
	bool m_isFinished;
	/// <summary>
	/// Set on ERROR, on BUY_ITEM success and at the end of RECEIPT_CHECK; the CANCEL step itself
	/// leaves it unchanged.
	/// </summary>
	public bool isBillingFinished () { return m_isFinished; }
	// Input
	System.Action m_boughtCommand;
	System.Action m_onBuyItemFailedCommand;
	System.Action m_onBuyItemCancelCommand;
	System.Action m_onRestoreCommand;

	// Result
	bool m_isTimeOut;

	/// <summary>
	/// Set after any successful consume. At the end of RECEIPT_CHECK it decides between the restore
	/// callback and CANCEL.
	/// </summary>
	bool m_bPaymentResponse;
	com.adjust.sdk.AdjustEvent m_payment_adjust;
	com.adjust.sdk.AdjustEvent m_payment_first_adjust;
	com.adjust.sdk.AdjustEvent m_product_adjust;
	com.adjust.sdk.AdjustEvent m_shop_adjust;
	/// <summary>
	/// Used for an extra Adjust event when the server reports is_first_month == 1.
	/// </summary>
	string m_firstMonthEventTokenBase64 = Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes ("ADJUST_FIRST_MONTH_EVENT_TOKEN"));
	string firstMonthEventToken {
		get {
			return m_firstMonthEventTokenBase64 != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(this.m_firstMonthEventTokenBase64)) : null;
		}
		set {
			this.m_firstMonthEventTokenBase64 = (value != null) ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>
	/// セットアイテムのプロダクトID
	/// </summary>
	string[] m_productIdList;
	/// <summary>
	/// A null list is ignored and keeps the earlier one. The enumerable is kept for the ticket
	/// lookup in GET_START_TRANSACTION, and the array of product ids is used for the inventory
	/// query.
	/// </summary>
	public void setProductIdList( IEnumerable<NR_parts_mst_metal_ticket> i_ticketList ){
		if( i_ticketList == null ){ return ; }
		m_enumTicketList = i_ticketList;
		
		List<string>	productIds = new List<string>();

		foreach( NR_parts_mst_metal_ticket ticket in i_ticketList ){
			productIds.Add( ticket.product_id );
		}
		m_productIdList = productIds.ToArray();
	}

	IEnumerable<NR_parts_mst_metal_ticket> m_enumTicketList;

	GooglePurchase m_receiptData;
	STEP m_step;

	void Update ()
	{
		
		switch (m_step) {
				// 初期化時
			case STEP.NULL:
				break;
			
				// 支払い処理が使用できるかを確認
			case STEP.CHECK_BILLING_SUPPORT:
				// While the status is NOT_EXEC, the step is left as it is and checked again next
				// frame.
				if (BillingEventUtil.isBillingSupport () == BillingEventUtil.SUPPORT_STATUS.SUPPORT) {
					m_step = STEP.GET_COSUMED_DATA;
				} else if (BillingEventUtil.isBillingSupport () == BillingEventUtil.SUPPORT_STATUS.NOT_SUPPORT) {
					m_step = STEP.ERROR;
				}
				break;

				// 消化されていない課金情報を取得
			case STEP.GET_COSUMED_DATA:
				// The lists are cleared before querying, so the wait step cannot read a result
				// from an earlier query.
				BillingEventUtil.ClearShopList ();
				BillingEventUtil.GetOrderInventory (m_productIdList);
				m_step = STEP.WAIT_GET_COSUMED_DATA;
				break;

			case STEP.WAIT_GET_COSUMED_DATA:
				if (BillingEventUtil.isSuccessGetProductInfomation () == BillingEventUtil.SUPPORT_STATUS.SUPPORT) {
					//データがある
					if (BillingEventUtil.getConsumePlanProducts () != null || BillingEventUtil.getShopSkuidList () != null) {
						var purchaseList = BillingEventUtil.getConsumePlanProducts ();
						// Only the first leftover purchase is handled per pass. After it is
						// consumed, RECEIPT_CHECK mode comes back here, so with two leftovers the
						// flow runs verify, consume, re-query twice, and then a final query that
						// finds none.
						m_receiptData = purchaseList.FirstOrDefault ();
						//レシートデータがある
						if (m_receiptData != null) {
							// The mode switch also applies to a BUY_ITEM flow. After the leftover
							// is consumed, the flow ends through the RECEIPT_CHECK branch, not the
							// purchase branch.
							m_mode = BOOT_MODE.RECEIPT_CHECK;
							m_step = STEP.WAIT_SERVER_VERIFICATION;
							NReq_charge_complete_purchase charge_completePurchase = new NReq_charge_complete_purchase ();
							// The developer payload holds the transaction id that was given to
							// StartPurChase in the PAYMENT step.
							charge_completePurchase.start (Convert.ToInt64 (m_receiptData.developerPayload), m_receiptData.originalJson, m_receiptData.signature, (res) => {
								//通信保留
								if (res.header.error_code == 503 || res.header.error_code == 502) {
									m_isTimeOut = true;
								} else {
									Global.param.user.SetUserParam (res.user_param);
									if(res.is_first_month == 1){
										m_payment_first_adjust = new  com.adjust.sdk.AdjustEvent(firstMonthEventToken);
										com.adjust.sdk.Adjust.trackEvent(m_payment_first_adjust);
									}
									m_payment_adjust = 	new  com.adjust.sdk.AdjustEvent(res.adjust_token);
									m_payment_adjust.setRevenue(res.price,currency);
									com.adjust.sdk.Adjust.trackEvent(m_payment_adjust);
								}
								m_step = STEP.EXEC_COSUMED_DATA;
							});
						} else {
							//データの未消費検査以外のレシート検査対応時は除く
							switch(m_mode){
							case BOOT_MODE.RECEIPT_CHECK:
							// Reached once no leftover purchase remains: with no timeout, a
							// consumed purchase runs the restore callback, and no consumption ends
							// as CANCEL.
							if (!m_isTimeOut) {
									m_isFinished = true;
										//エラー無い場合
										if (m_bPaymentResponse) {
											if (m_onRestoreCommand != null) {
												m_onRestoreCommand ();
											}
											m_step = STEP.NULL;
										} else {
											//支払い無し
											m_step = STEP.CANCEL;
										}
									} else {
										//返却データが無い
										m_step = STEP.ERROR;
									}
									break;
							//ボタンを押してアイテム購入する場合
							case BOOT_MODE.BUY_ITEM:
								// No leftover purchase, so the requested item can be bought.
								m_step = STEP.GET_START_TRANSACTION;
								break;
							}
						}
					}
				} else if (BillingEventUtil.isSuccessGetProductInfomation () == BillingEventUtil.SUPPORT_STATUS.NOT_SUPPORT) {
					m_step = STEP.ERROR;
				}
				break;
				//transactionを取得
			case STEP.GET_START_TRANSACTION:
				// Set before start(), so the step set by the callback always takes effect, even if
				// start() calls back at once.
				m_step = STEP.GET_WAIT_TRANSACTION;
				if( m_enumTicketList == null ){
					m_step = STEP.ERROR;
					break;
				}
				// The stored product id is matched against the tickets, and the matching ticket's
				// mt_id is sent to the server.
				NR_parts_mst_metal_ticket tb_metal_ticket = m_enumTicketList.FirstOrDefault( e=>e.product_id == productId );
				if( tb_metal_ticket == null ){
					m_step = STEP.ERROR;
					break;
				}
				NReq_charge_prepare_purchase charge_preparePurchase = new NReq_charge_prepare_purchase();
				charge_preparePurchase.start( tb_metal_ticket.mt_id, (res)=>{
					// Error 501 goes straight to ERROR. For other codes, ResponceErrorCheck
					// returning true means failure.
					if (res.header.error_code == 501){
						//エラー
						transactionId = null;
						m_step = STEP.ERROR;
					}else{
						if(!ErrorCheck.ResponceErrorCheck (res.header, true) )
						{
							//課金したいアイテム
							transactionId = res.transaction_id.ToString ();
							m_step = STEP.PAYMENT;
						}
						else
						{
							//炎上
							transactionId = null;
							m_step = STEP.ERROR;
						}
					}
				});
				break;
				//transactionの取得した際の待ち状態
			case STEP.GET_WAIT_TRANSACTION:
				
				break;
				// 課金APIを呼び出す
			case STEP.PAYMENT:
				// The transaction id goes in as the developer payload, which is what the
				// leftover-purchase path reads back.
				BillingEventUtil.StartPurChase (productId, transactionId);
				m_step = STEP.PAYMENT_WAIT;
				break;
				// 課金APIの完了待ち
			case STEP.PAYMENT_WAIT:
				if (BillingEventUtil.isBillingSuccess () == BillingEventUtil.BILLING_STATUS.SUCCESS) {
					m_receiptData = BillingEventUtil.getPaymentResult ();
					m_step = STEP.WAIT_SERVER_VERIFICATION;
					NReq_charge_complete_purchase charge_completePurchase = new NReq_charge_complete_purchase ();
					// Verified with the transaction id from this flow, not with the returned
					// payload.
					charge_completePurchase.start (Convert.ToInt64 (transactionId), m_receiptData.originalJson, m_receiptData.signature, (res) => {
						//通信保留
						if (res.header.error_code == 503 || res.header.error_code == 502) {
							m_isTimeOut = true;
						} else {
							Global.param.user.SetUserParam (res.user_param);
							if(res.is_first_month == 1){
								m_payment_first_adjust = new  com.adjust.sdk.AdjustEvent(firstMonthEventToken);
								com.adjust.sdk.Adjust.trackEvent(m_payment_first_adjust);
							}
							m_payment_adjust = 	new  com.adjust.sdk.AdjustEvent(res.adjust_token);
							m_payment_adjust.setRevenue(res.price,currency);
							com.adjust.sdk.Adjust.trackEvent(m_payment_adjust);
						}
						m_step = STEP.EXEC_COSUMED_DATA;
					});
				} else if (BillingEventUtil.isBillingSuccess () == BillingEventUtil.BILLING_STATUS.FAILURE) {
					m_step = STEP.ERROR;
				} else if (BillingEventUtil.isBillingSuccess () == BillingEventUtil.BILLING_STATUS.CANCEL) {
					m_step = STEP.CANCEL;
				}
				break;
				// 課金成功時、サーバでレシートチェック
			case STEP.WAIT_SERVER_VERIFICATION:
				break;
				// 消化できなかった課金情報を消化
			case STEP.EXEC_COSUMED_DATA:
				//消化できなかった課金情報がある場合
				if (m_receiptData != null) {
					BillingEventUtil.ConsumeProduct (m_receiptData.productId);
					m_step = STEP.WAIT_EXEC_COSUMED_DATA;
				} else {
					m_step = STEP.ERROR;
				}
				break;
			case STEP.WAIT_EXEC_COSUMED_DATA:
				if (BillingEventUtil.isConsumeSuccess () == BillingEventUtil.BILLING_STATUS.FAILURE) {
					m_step = STEP.ERROR;
				} else if (BillingEventUtil.isConsumeSuccess () == BillingEventUtil.BILLING_STATUS.SUCCESS) {
					m_bPaymentResponse = true;
					switch (m_mode) {
					case BOOT_MODE.RECEIPT_CHECK:
						//消化できなかった課金データ取得
						m_step = STEP.GET_COSUMED_DATA;
						break;
					case BOOT_MODE.BUY_ITEM:
						// A server timeout during verification makes the flow end in ERROR even
						// though the consume succeeded.
						if (!m_isTimeOut) {
							m_isFinished = true;
							if (m_boughtCommand != null) {
								m_boughtCommand ();
							}
							m_step = STEP.NULL;
						} else {
							m_step = STEP.ERROR;
						}
						break;
					}
				}
				break;
			// The failure callback runs once, and then the machine goes idle.
			case STEP.ERROR:
				m_isFinished = true;
				if (m_onBuyItemFailedCommand != null) {
					m_onBuyItemFailedCommand ();
				}
				m_step = STEP.NULL;
				break;
			
			case STEP.CANCEL:
				if (m_onBuyItemCancelCommand != null) {
					m_onBuyItemCancelCommand ();
				}
				m_step = STEP.NULL;
				break;
		}
	}

	/// <summary>
	/// The handlers are static BillingEventUtil methods. Events that arrive while this component is
	/// disabled are not recorded, so wait steps may not advance.
	/// </summary>
	void OnEnable ()
	{
		GoogleIABManager.billingSupportedEvent += BillingEventUtil.BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += BillingEventUtil.BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += BillingEventUtil.QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += BillingEventUtil.QueryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += BillingEventUtil.PurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += BillingEventUtil.PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += BillingEventUtil.PurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += BillingEventUtil.ConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += BillingEventUtil.ConsumePurchaseFailedEvent;
	}
	
	void OnDisable ()
	{
		GoogleIABManager.billingSupportedEvent -= BillingEventUtil.BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= BillingEventUtil.BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= BillingEventUtil.QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= BillingEventUtil.QueryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= BillingEventUtil.PurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= BillingEventUtil.PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= BillingEventUtil.PurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= BillingEventUtil.ConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= BillingEventUtil.ConsumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// アイテム購入処理を開始する
	/// </summary>
	public void StartBuyItem (
		string i_productId = null,
		System.Action i_successCallback = null,
		System.Action i_faildCallback = null,
		System.Action i_cancelCallback = null,
		System.Action i_restoreCallback = null)
	{
		// Init resets the shared statuses from any earlier flow; InitializedBillingData then
		// clears this component's own state.
		BillingEventUtil.Init ("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
		InitializedBillingData ();
		m_boughtCommand = i_successCallback;
		m_onBuyItemFailedCommand = i_faildCallback;
		m_onBuyItemCancelCommand = i_cancelCallback;
		m_onRestoreCommand = i_restoreCallback;
		// ユーザが購入したいアイテムを購入する
		if (i_productId != null) {
			productId = i_productId;
			m_mode = BOOT_MODE.BUY_ITEM;
		} else {
			m_mode = BOOT_MODE.RECEIPT_CHECK;
		}
		m_step = STEP.CHECK_BILLING_SUPPORT;
	}
	public void InitializedBillingData ()
	{
		m_isFinished = false;
		// RECEIPT_CHECK mode leaves this empty string in place; BUY_ITEM overwrites it in
		// StartBuyItem.
		productId = string.Empty;
		transactionId = string.Empty;
		m_receiptData = null;
		m_isTimeOut = false;
		m_bPaymentResponse = false;
	}
}
