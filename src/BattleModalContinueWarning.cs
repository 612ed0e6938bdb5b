/*
 * Warns that metal is short. OK opens the metal shop on the same modal manager, and this dialog
 * closes once the shop reports back, returning true only after a purchase.
 */
using UnityEngine;

public class BattleModalContinueWarning : UIModalPassingData<bool>
{
	public UILabel m_tx_msg;
	public UILabel m_tx_mt;
	
	[Header("Prefab")]
	public MetalShopModalBuyMTTop buyTicketPrefab;

	public BattleModalContinueWarning Args()
	{
		m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.continue_modal_metal_ticket_shortage);

		int metal = Global.param.user.user_param.mt_all;
		m_tx_mt.text = metal.ToString();
		
		return this;
	}
	
	public void CloseOk()
	{
		// This is the result if the shop closes without a purchase; the callback raises it to
		// true.
		returnValue = false;

		UIModalManager mgr = this.modal.manager;
		mgr.Open<MetalShopModalBuyMTTop>(buyTicketPrefab).Args(mgr, null).Callback((bool isBuy)=> {
			if (isBuy) {
				returnValue = true;
				int metal = Global.param.user.user_param.mt_all;
				m_tx_mt.text = metal.ToString();
			}
			modal.Close();
		});
	}
	
	public void CloseCancel()
	{
		returnValue = false;
		modal.Close();
	}
}
