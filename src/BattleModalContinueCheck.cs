/*
 * Confirms the continue cost next to the player's current metal, returning true for OK and false
 * for cancel.
 */
using UnityEngine;

public class BattleModalContinueCheck : UIModalPassingData<bool>
{
	public UILabel m_tx_msg;
	public UILabel m_tx_mt;

	public BattleModalContinueCheck Args(int mt)
	{
		// The cost mt fills the text's format placeholder.
		m_tx_msg.text = string.Format(TextGet.GetText(StringTableKeys.KEY.continue_modal_go_continue_confirm), mt);

		int metal = Global.param.user.user_param.mt_all;
		m_tx_mt.text = metal.ToString();
		
		return this;
	}
	
	public void CloseOk()
	{
		returnValue = true;
		modal.Close();
	}
	
	public void CloseCancel()
	{
		returnValue = false;
		modal.Close();
	}
}
