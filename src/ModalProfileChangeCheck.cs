/*
 * Confirmation dialog for a profile change: Start loads both labels from the string table, and OK
 * or Cancel sets the bool return value to true or false before closing.
 */
using UnityEngine;

public class ModalProfileChangeCheck : UIModalPassingData<bool>
{
	public UILabel m_tx_msg;
	public UILabel m_tx_detail;

	void Start()
	{
		m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.changeprof_modal_confirm01);
		m_tx_detail.text = TextGet.GetText(StringTableKeys.KEY.changeprof_modal_confirm02);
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
