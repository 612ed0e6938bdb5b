/*
 * Confirmation dialog for an operator change: Start loads both labels from the string table, and
 * OK or Cancel sets the bool return value to true or false before closing the modal.
 */
using UnityEngine;

public class ModalOpChangeCheck : UIModalPassingData<bool>
{
	public UILabel m_tx_msg;
	public UILabel m_tx_detail;

	void Start()
	{
		m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.change_operator_mordal_confirm01);
		m_tx_detail.text = TextGet.GetText(StringTableKeys.KEY.change_operator_mordal_confirm02);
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
