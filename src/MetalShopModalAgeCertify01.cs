/*
 * First age-confirmation modal. Yes closes it and opens the birth-month entry modal, passing on
 * the callback. No closes it and shows a cancel alert, running the callback when that alert starts
 * closing.
 */
using UniLinq;

using UnityEngine;

public class MetalShopModalAgeCertify01 : UIModalPassingData
{
	[Header( "Prefab" )]
	public MetalShopModalAgeCertify02 nextModal;

	private System.Action unauthenticatedCallback;

	/// <summary>
	/// Returns this so the call can be chained onto Open.
	/// </summary>
	public MetalShopModalAgeCertify01 Args( System.Action unauthenticatedCallback ) {
		this.unauthenticatedCallback = unauthenticatedCallback;

		return this;
	}

	// はい.
	public void OnClickYes()
	{
		this.modal.Close();
		this.modal.manager.Open<MetalShopModalAgeCertify02>( nextModal ).Args(unauthenticatedCallback);
	}

	// いいえ.
	public void OnClickNo()
	{
		this.modal.Close();
		
		string text = TextGet.GetText( StringTableKeys.KEY.buy_mt_modal_age_verifi_cancel );
		this.modal.manager.GetComponent<UIModalGeneralPurpose>().Alert( text, null, UIModalGeneralPurposeFlags.Caution ).onCloseStarted.AddOnce(() => { if ( unauthenticatedCallback != null ) unauthenticatedCallback(); });
	}
}
