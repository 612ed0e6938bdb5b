/*
 * Intermediate age check. Yes returns true, closes and opens the birth-date confirmation; no
 * returns false and closes, letting the caller react to false.
 */
using UnityEngine;

public class MetalShopModalAgeChk01 : UIModalPassingData<bool>
{
	[Header( "Prefab" )]
	public MetalShopModalAgeChk02 nextModal;

	private System.DateTime birthDate;

	public MetalShopModalAgeChk01 Args( System.DateTime birthDate ) {
		this.birthDate = birthDate;

		return this;
	}
	
	public void OnClickYes() {
		returnValue = true;
		this.modal.Close();
		this.modal.manager.Open<MetalShopModalAgeChk02>( nextModal ).Args( birthDate );
	}
	
	public void OnClickNo() {
		returnValue = false;
		this.modal.Close();
	}
}
