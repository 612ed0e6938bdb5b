/*
 * Shows the player's held tickets split into purchased and free counts, writing the two numbers
 * into labels and returning the modal for chaining.
 */
using LibUniSWF;
using UnityEngine;

public class MetalShopModalHaveMT : UIModalPassingData
{
	#region field

	//--------------------------------------------------

	public				UILabel	purchase;
	public				UILabel	free;

	#endregion

	//--------------------------------------------------

	#region method

	//--------------------------------------------------

	public	MetalShopModalHaveMT	Args(int purchase, int free)
	{			
		this.purchase.text	= purchase.ToString();
		this.free.text		= free.ToString();
		
		return	this;
	}

	#endregion			

	//--------------------------------------------------
}
