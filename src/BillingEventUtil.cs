/*
 * Turns the asynchronous GoogleIAB plugin callbacks into static status fields that callers can
 * poll each frame. Request methods (Init, StartPurChase, ConsumeProduct, GetOrderInventory) reset
 * the matching status to NOT_EXEC and call the plugin. The event handlers, which BillingManageUtil
 * subscribes to GoogleIABManager, later set SUCCESS, FAILURE, CANCEL or NOT_SUPPORT and store any
 * results. All state is static, so it is shared by every caller in the process.
 */
using System.Collections.Generic;

public static class BillingEventUtil
{
	static bool isInitialized;
	public enum SUPPORT_STATUS {
		NOT_EXEC = 0,
		SUPPORT,
		NOT_SUPPORT
	};
	/// <summary>
	/// Init does not reset this, so once the plugin reports support or no support, the value
	/// carries over to later purchase flows.
	/// </summary>
	static SUPPORT_STATUS billingSupportStatus = SUPPORT_STATUS.NOT_EXEC;
	static SUPPORT_STATUS successGetProductStatus = SUPPORT_STATUS.NOT_EXEC;
	public enum BILLING_STATUS {
		NOT_EXEC = 0,
		SUCCESS,
		FAILURE,
		CANCEL
	};
	static BILLING_STATUS billingStatus = BILLING_STATUS.NOT_EXEC;
	static BILLING_STATUS consumeStatus = BILLING_STATUS.NOT_EXEC;
	static GooglePurchase m_purchaseResult;
	static List<GooglePurchase> m_purchaseList;
	static List<GoogleSkuInfo> m_skuList;

	public static SUPPORT_STATUS isBillingSupport ()
	{
		return billingSupportStatus;
	}
	public static SUPPORT_STATUS isSuccessGetProductInfomation() {
		return successGetProductStatus;
	}
	public static BILLING_STATUS isBillingSuccess ()
	{
		return billingStatus;
	}
	public static BILLING_STATUS isConsumeSuccess ()
	{
		return consumeStatus;
	}
	public static GooglePurchase getPaymentResult ()
	{
		return m_purchaseResult;
	}
	public static List<GooglePurchase> getConsumePlanProducts() {
		return m_purchaseList;
	}
	public static List<GoogleSkuInfo> getShopSkuidList() {
		return m_skuList;
	}
	/// <summary>
	/// Clears the per-flow statuses and results, but initializes the plugin only on the first call
	/// in the process.
	/// </summary>
	public static void Init (string i_publicKey)
	{
		billingStatus = BILLING_STATUS.NOT_EXEC;
		consumeStatus = BILLING_STATUS.NOT_EXEC;
		successGetProductStatus = SUPPORT_STATUS.NOT_EXEC;
		m_purchaseResult = null;
		m_purchaseList = null;
		m_skuList = null;
		if (!isInitialized) {
			GoogleIAB.init (i_publicKey);
			isInitialized = true;
		}
	}
	public static void BillingSupportedEvent ()
	{
		billingSupportStatus = SUPPORT_STATUS.SUPPORT;
	}
	public static void BillingNotSupportedEvent (string i_error)
	{
		billingSupportStatus = SUPPORT_STATUS.NOT_SUPPORT;
	}
	/// <summary>
	/// Both statuses are reset so that a SUCCESS left from an earlier purchase or consume cannot be
	/// read as the result of this one.
	/// </summary>
	public static void StartPurChase (string i_productId, string i_developerPayload = null)
	{
		billingStatus = BILLING_STATUS.NOT_EXEC;
		consumeStatus = BILLING_STATUS.NOT_EXEC;
		m_purchaseResult = null;
		GoogleIAB.purchaseProduct (i_productId, i_developerPayload);
	}
	public static void ConsumeProduct (string i_productId)
	{
		consumeStatus = BILLING_STATUS.NOT_EXEC;
		GoogleIAB.consumeProduct (i_productId);
	}
	/// <summary>
	/// The lists stay null and the status stays NOT_EXEC until QueryInventorySucceededEvent or
	/// QueryInventoryFailedEvent fires.
	/// </summary>
	public static void GetOrderInventory (string[] i_productIds)
	{
		ClearShopList ();
		successGetProductStatus = SUPPORT_STATUS.NOT_EXEC;
		if (!isInitialized) {
			GoogleIAB.init ("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
			isInitialized = true;
		}
		m_purchaseList = null;
		m_skuList = null;
		GoogleIAB.queryInventory (i_productIds);
	}
	/// <summary>
	/// The plugin's lists are stored as given, and the status is set last.
	/// </summary>
	public static void QueryInventorySucceededEvent (List<GooglePurchase> i_purchases, List<GoogleSkuInfo> i_skus)
	{
		m_purchaseList = i_purchases;
		m_skuList = i_skus;
		successGetProductStatus = SUPPORT_STATUS.SUPPORT;
	}
	public static void QueryInventoryFailedEvent (string i_error)
	{
		successGetProductStatus = SUPPORT_STATUS.NOT_SUPPORT;
	}
	public static void PurchaseCompleteAwaitingVerificationEvent (string i_purchaseData, string i_signature)
	{

	}
	public static void PurchaseSucceededEvent (GooglePurchase i_purchase)
	{
		billingStatus = BILLING_STATUS.SUCCESS;
		m_purchaseResult = i_purchase;
	}
	public static void PurchaseFailedEvent (string i_error, int i_response)
	{
		// Response -1005 is reported as CANCEL; any other response code counts as FAILURE.
		if (i_response == -1005) {
			billingStatus = BILLING_STATUS.CANCEL;
		} else {
			billingStatus = BILLING_STATUS.FAILURE;
		}
		m_purchaseResult = null;
	}
	public static void ConsumePurchaseSucceededEvent (GooglePurchase i_purchase)
	{
		consumeStatus = BILLING_STATUS.SUCCESS;
	}
	public static void ConsumePurchaseFailedEvent (string i_error)
	{
		consumeStatus = BILLING_STATUS.FAILURE;
	}
	public static void ClearShopList ()
	{
		m_purchaseList = null;
		m_skuList = null;
	}
}
