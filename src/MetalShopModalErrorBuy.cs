/*
 * Shows a purchase-error modal with three setting rows and highlights one of them. Args hides
 * every mark and dims every label, then shows the row picked by its index at full opacity; the buy
 * modal passes age_type minus one.
 */
using LibUniSWF;
using UnityEngine;

public class MetalShopModalErrorBuy : UIModalPassingData
{
	#region field

	//--------------------------------------------------

	[SerializeField]	public	UISprite settingMark1;
	[SerializeField]	public	UISprite settingMark2;
	[SerializeField]	public	UISprite settingMark3;

	[SerializeField]	public	UILabel	settingLabel1;
	[SerializeField]	public	UILabel	settingLabel2;
	[SerializeField]	public	UILabel	settingLabel3;

	#endregion

	//--------------------------------------------------

	#region method

	//--------------------------------------------------

	public	MetalShopModalErrorBuy	Args(int markNumber)
	{
		// All three rows are reset first, so a reused modal keeps no earlier highlight. An index
		// outside 0 to 2 leaves every row hidden and dimmed.
		settingMark1.enabled = settingMark2.enabled = settingMark3.enabled = false;
		settingLabel1.alpha  = settingLabel2.alpha  = settingLabel3.alpha  = 0.5f;

		if(markNumber == 0)
		{
			settingMark1.enabled = true;
			settingLabel1.alpha  = 1.0f;
		}
		if(markNumber == 1)
		{
			settingMark2.enabled = true;
			settingLabel2.alpha  = 1.0f;
		}
		if(markNumber == 2)
		{
			settingMark3.enabled = true;
			settingLabel3.alpha  = 1.0f;
		}

		return	this;
	}

	#endregion
			
	//--------------------------------------------------
}
